/*
 * Creates the application's XML files under MainWindow.LogPath with default contents: sleep
 * settings, upload settings, the 90-day log, a live-time log, a country and location record, and
 * an app-time file. Most creators build a root element whose children each wrap one value element,
 * then save, replacing any file of that name. The apptime.xml helpers keep per-app times as
 * children of Apps named after each app, and write a copy sorted by descending time under Sort.
 * The readers fall back to "0", false or null when the file is missing or anything throws.
 */
using System;
using System.Linq;
using System.Xml;
using System.Management;
using WaveSim;
using MainWindow = WaveSim.Window1;

namespace DemoApp_ScreenSaver
{
    class XmlCreater
    {
        /// <summary>
        /// Writes AgingTool_Sleep.xml with is_enable false, sleep and wakeup times of 00:00, and
        /// sleep_sec 0.
        /// </summary>
        public static void Create_AgingTool_Sleep_Log_Xml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            {
                XmlElement rootElement = xmlDocument.CreateElement("sleep");
                {
                    XmlElement is_enable_Element = xmlDocument.CreateElement("is_enable");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "false";
                        is_enable_Element.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(is_enable_Element);
                }
                {
                    XmlElement sleep_time_Element = xmlDocument.CreateElement("sleep_time");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "00:00";
                        sleep_time_Element.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(sleep_time_Element);
                }
                {
                    XmlElement wake_time_Element = xmlDocument.CreateElement("wakeup_time");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "00:00";
                        wake_time_Element.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(wake_time_Element);
                }
                {
                    XmlElement sleep_sec_Element = xmlDocument.CreateElement("sleep_sec");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "0";
                        sleep_sec_Element.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(sleep_sec_Element);
                }

                xmlDocument.AppendChild(rootElement);
            }
            // The directory at MainWindow.LogPath must already exist, otherwise Save throws to the
            // caller, since no creator here catches errors.
            xmlDocument.Save(MainWindow.LogPath + "\\AgingTool_Sleep.xml");
        }

        #region --- SN ---
        /// <summary>
        /// Same WMI board serial lookup as XMLControler.GetSNCode: the last board wins, and the
        /// result is empty on a ManagementException.
        /// </summary>
        public static string GetSNCode()
        {
            string str = "";
            try
            {
                using (ManagementObjectSearcher query = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard"))
                using (ManagementObjectCollection boards = query.Get())
                {
                    foreach (ManagementObject mo in boards)
                    {
                        str = Convert.ToString(mo["SerialNumber"]);
                    }
                }

            }
            catch (ManagementException)
            {
            }
            return str;
        }
        #endregion

        /// <summary>
        /// Writes UploadSetting.xml with isShowWindow false, isAutoClose true, repeatTime 10 and a
        /// randomly chosen randomUploadTime.
        /// </summary>
        public static void CreateUploadSettingLogXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            {
                XmlElement rootElement = xmlDocument.CreateElement("UploadSetting");
                {
                    XmlElement isShowWindowElement = xmlDocument.CreateElement("isShowWindow");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "false";
                        isShowWindowElement.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(isShowWindowElement);
                }
                {
                    XmlElement isAutoCloseElement = xmlDocument.CreateElement("isAutoClose");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "true";
                        isAutoCloseElement.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(isAutoCloseElement);
                }
                {
                    XmlElement repeatTimeElement = xmlDocument.CreateElement("repeatTime");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "10";
                        repeatTimeElement.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(repeatTimeElement);
                }

                Random random = new Random();
                {
                    XmlElement randomUploadTimeElement = xmlDocument.CreateElement("randomUploadTime");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        // Random.Next excludes its upper bound, so the stored value is from 0 to
                        // 58, and a new value is drawn on every call.
                        valueElement.InnerText = random.Next(0, 59).ToString();
                        randomUploadTimeElement.AppendChild(valueElement);
                    }
                    rootElement.AppendChild(randomUploadTimeElement);
                }

                xmlDocument.AppendChild(rootElement);
            }
            xmlDocument.Save(MainWindow.LogPath + "\\UploadSetting.xml");
        }

        #region --- Create_Log.xml ---
        /// <summary>
        /// Writes log.xml with identity values (model, board serial, MAC, os windows, type
        /// screen_saver), with first and last live dates set to the text "null", and with day_1 to
        /// day_90. Only day_1 starts in use, with today's date and time 0. The other days hold
        /// "null" date and time, the marker that XMLControler's CSV export and date shift skip.
        /// </summary>
        public static void CreateLogXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            {
                XmlElement logElement = xmlDocument.CreateElement("log");
                {
                    XmlElement model_Element = xmlDocument.CreateElement("model");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = Registry_Control.get_Product_state();
                        model_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(model_Element);
                }
                {
                    XmlElement sn_Element = xmlDocument.CreateElement("sn");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = GetSNCode();
                        sn_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(sn_Element);
                }
                {
                    XmlElement mac_Element = xmlDocument.CreateElement("mac");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = XMLControler.GetMacAddress();
                        mac_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(mac_Element);
                }
                {
                    XmlElement os_Element = xmlDocument.CreateElement("os");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "windows";
                        os_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(os_Element);
                }
                {
                    XmlElement agingTypeElement = xmlDocument.CreateElement("type");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "screen_saver";
                        agingTypeElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(agingTypeElement);
                }
                {
                    XmlElement firstdayElement = xmlDocument.CreateElement("first_live_date");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "null";
                        firstdayElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(firstdayElement);
                }
                {
                    XmlElement lastdayElement = xmlDocument.CreateElement("last_live_date");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "null";
                        lastdayElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(lastdayElement);
                }
                // Creates 90 slots to match the fixed 1 to 90 loops in XMLControler.
                for (int i = 1; i <= 90; i++)
                {
                    if (i == 1)
                    {
                        XmlElement day_Element = xmlDocument.CreateElement("day_" + i);
                        {
                            XmlElement dateElement = xmlDocument.CreateElement("date");
                            // Year/month/day without zero padding, which XMLControler.updateLogXML
                            // later parses with DateTime.Parse under the current culture.
                            dateElement.InnerText = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
                            day_Element.AppendChild(dateElement);
                        }
                        {
                            XmlElement timeElement = xmlDocument.CreateElement("time");
                            timeElement.InnerText = "0";
                            day_Element.AppendChild(timeElement);
                        }
                        {
                            XmlElement uploadElement = xmlDocument.CreateElement("upload");
                            uploadElement.InnerText = "false";
                            day_Element.AppendChild(uploadElement);
                        }
                        logElement.AppendChild(day_Element);
                    }
                    else
                    {
                        XmlElement day_Element = xmlDocument.CreateElement("day_" + i);
                        {
                            XmlElement dateElement = xmlDocument.CreateElement("date");
                            dateElement.InnerText = "null";
                            day_Element.AppendChild(dateElement);
                        }
                        {
                            XmlElement timeElement = xmlDocument.CreateElement("time");
                            timeElement.InnerText = "null";
                            day_Element.AppendChild(timeElement);
                        }
                        {
                            XmlElement uploadElement = xmlDocument.CreateElement("upload");
                            uploadElement.InnerText = "false";
                            day_Element.AppendChild(uploadElement);
                        }
                        logElement.AppendChild(day_Element);
                    }
                }
                xmlDocument.AppendChild(logElement);
            }
            xmlDocument.Save(MainWindow.LogPath + "\\log.xml");

        }
        #endregion

        /// <summary>
        /// Writes a log.xml with a different layout: total_live_day 1, today_live_hour, total_hour
        /// and last_live_date 0, and empty first_live_date, record_7days and upload_log. It uses
        /// the same file name as CreateLogXml, so whichever of the two runs last decides the file's
        /// layout.
        /// </summary>
        public static void CreateLiveTimeLogXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            {
                XmlElement logElement = xmlDocument.CreateElement("log");
                {
                    XmlElement total_live_day_Element = xmlDocument.CreateElement("total_live_day");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "1";
                        total_live_day_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(total_live_day_Element);
                }
                {
                    XmlElement hour_Element = xmlDocument.CreateElement("today_live_hour");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "0";
                        hour_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(hour_Element);
                }
                {
                    XmlElement total_hour_Element = xmlDocument.CreateElement("total_hour");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "0";
                        total_hour_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(total_hour_Element);
                }
                {
                    XmlElement firstdayElement = xmlDocument.CreateElement("first_live_date");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "";
                        firstdayElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(firstdayElement);
                }
                {
                    XmlElement lastdayElement = xmlDocument.CreateElement("last_live_date");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "0";
                        lastdayElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(lastdayElement);
                }
                {
                    XmlElement dayrecordElement = xmlDocument.CreateElement("record_7days");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "";
                        dayrecordElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(dayrecordElement);
                }

                {
                    XmlElement uploadlogElement = xmlDocument.CreateElement("upload_log");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = "";
                        uploadlogElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(uploadlogElement);
                }
                xmlDocument.AppendChild(logElement);
            }
            xmlDocument.Save(MainWindow.LogPath + "\\log.xml");

        }
        /// <summary>
        /// Writes country.xml with each argument in the value child of its own element, in the
        /// order IP, CountryName, CountryCode, City, Latitude, Longitude. The strings are stored as
        /// given, and Latitude and Longitude are not checked as numbers.
        /// </summary>
        public static void CreateCountryXml(string ip, string countryName, string countryCode, string city, string Latitude, string Longitude)
        {
            XmlDocument xmlDocument = new XmlDocument();
            {
                XmlElement logElement = xmlDocument.CreateElement("Response");
                {
                    XmlElement ip_Element = xmlDocument.CreateElement("IP");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = ip;
                        ip_Element.AppendChild(valueElement);
                    }
                    logElement.AppendChild(ip_Element);
                }
                {
                    XmlElement countryNameElement = xmlDocument.CreateElement("CountryName");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = countryName;
                        countryNameElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(countryNameElement);
                }
                {
                    XmlElement countryCodeElement = xmlDocument.CreateElement("CountryCode");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = countryCode;
                        countryCodeElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(countryCodeElement);
                }
                {
                    XmlElement cityElement = xmlDocument.CreateElement("City");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = city;
                        cityElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(cityElement);
                }
                {
                    XmlElement latitudeElement = xmlDocument.CreateElement("Latitude");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = Latitude;
                        latitudeElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(latitudeElement);
                }
                {
                    XmlElement longitudeElement = xmlDocument.CreateElement("Longitude");
                    {
                        XmlElement valueElement = xmlDocument.CreateElement("value");
                        valueElement.InnerText = Longitude;
                        longitudeElement.AppendChild(valueElement);
                    }
                    logElement.AppendChild(longitudeElement);
                }
                xmlDocument.AppendChild(logElement);
            }
            xmlDocument.Save(MainWindow.LogPath + "\\country.xml");

        }

        #region ---apptime.xml---
        /// <summary>
        /// Writes apptime.xml with an empty Apps element for per-app times and an empty Sort
        /// element for the sorted copy. The helpers below expect both elements to exist and return
        /// their fallback values when either is missing.
        /// </summary>
        public static void CreateAppTimeXml()
        {
            XmlDocument xmlDocument = new XmlDocument();

            XmlElement logElement = xmlDocument.CreateElement("apptime");
            {
                XmlElement apps_Element = xmlDocument.CreateElement("Apps");

                logElement.AppendChild(apps_Element);
            }
            {
                XmlElement sort_Element = xmlDocument.CreateElement("Sort");

                logElement.AppendChild(sort_Element);
            }

            xmlDocument.AppendChild(logElement);

            xmlDocument.Save(MainWindow.LogPath + "\\apptime.xml");
        }

        /// <summary>
        /// Returns the text of the Apps child named nodenames. Returns "0" when the file, the Apps
        /// element or that child is missing, or when nodenames is not a valid XPath. The file is
        /// never created here, so CreateAppTimeXml must run first.
        /// </summary>
        public static string readAppTimeNodes(string nodenames)
        {
            try
            {
                string path = MainWindow.LogPath + "\\apptime.xml";
                if (System.IO.File.Exists(path))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(path);

                    XmlNode appnode = xmlDocument.SelectSingleNode("/apptime/Apps");
                    XmlNode node = appnode.SelectSingleNode(nodenames);

                    if (node == null)
                        return "0";
                    else
                        return node.InnerText;
                    
                }
                else
                    return "0";

            }
            catch
            {
                return "0";
            }
        }
        /// <summary>
        /// Sets the Apps child named nodenames to nodevalues, creating the child if absent, and
        /// saves. Returns false when apptime.xml does not exist, since it is not created here, or
        /// when the name is not a valid XPath or element name, which makes SelectSingleNode or
        /// CreateElement throw.
        /// </summary>
        public static bool insertAppTimeNodes(string nodenames, string nodevalues)
        {
            try
            {
                string path = MainWindow.LogPath + "\\apptime.xml";
                if (System.IO.File.Exists(path))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(path);

                    XmlNode appnode = xmlDocument.SelectSingleNode("/apptime/Apps");
                    XmlNode node = appnode.SelectSingleNode(nodenames);

                    if (node == null)
                    {
                        XmlElement appElement = xmlDocument.CreateElement(nodenames);
                        appElement.InnerText = nodevalues;
                        // New apps are appended at the end of Apps, and that position decides
                        // their order among equal times when sorting.
                        appnode.AppendChild(appElement);

                    }
                    else
                    {
                        node.InnerText = nodevalues;
                    }

                    xmlDocument.Save(path);

                    return true;

                }
                else
                    return false;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds Sort from Apps ordered by descending time. Example: Apps a=5, b=12, c=7 gives
        /// Sort b=12, c=7, a=5. A non-numeric time or a non-element child under Apps throws, the
        /// error is swallowed, and the file is left unsaved.
        /// </summary>
        public static void sortAppTimeNodes()
        {
            try
            {
                string path = MainWindow.LogPath + "\\apptime.xml";
                if (System.IO.File.Exists(path))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(path);

                    XmlNode appnode = xmlDocument.SelectSingleNode("/apptime/Apps");
                    // Both arrays are sized by the number of Apps children, one slot per app.
                    string[] appNames = new string[appnode.ChildNodes.Count];
                    double[] appTimes = new double[appnode.ChildNodes.Count];
                    #region

                    int titleCount = 0;
                    foreach (XmlElement title in appnode)
                    {
                        appNames[titleCount] = title.Name;
                        appTimes[titleCount] = Convert.ToDouble(title.InnerText);

                        titleCount = titleCount + 1;
                    }
                    #endregion
                    #region ---count after sorting
                    // Bubble sort with n full passes. Swapping only when the time is strictly
                    // smaller keeps apps with equal times in their Apps order.
                    for (int j = 0; j < appNames.Length; j++)
                    {
                        for (int k = 0; k < appNames.Length - 1; k++)
                        {
                            if (appTimes[k] < appTimes[k + 1])
                            {
                                string swapName = appNames[k];
                                appNames[k] = appNames[k + 1];
                                appNames[k + 1] = swapName;

                                double swapTime = appTimes[k];
                                appTimes[k] = appTimes[k + 1];
                                appTimes[k + 1] = swapTime;
                            }
                        }
                    }
                    #endregion

                    #region
                    XmlNode sortnode = xmlDocument.SelectSingleNode("/apptime/Sort");
                    // Clears Sort, including any attributes, so repeated calls replace the sorted
                    // list instead of appending duplicates.
                    sortnode.RemoveAll();

                    for (int j = 0; j < appNames.Length; j++)
                    {
                        XmlElement sortElement = xmlDocument.CreateElement(appNames[j]);
                        sortElement.InnerText = appTimes[j] + "";
                        sortnode.AppendChild(sortElement);
                    }

                    #endregion
                    xmlDocument.Save(path);

                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns an array with one row per Sort child, where column 0 is the app name and column
        /// 1 its time, filling at most number rows from the top. Example: 5 children and number 3
        /// give a 5 by 2 array whose last two rows are empty strings. Returns null when the file is
        /// missing or anything throws.
        /// </summary>
        public static string[,] readAppTimeNodesSort(int number)
        {
            try
            {
                string path = MainWindow.LogPath + "\\apptime.xml";
                if (System.IO.File.Exists(path))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(path);

                    XmlNode sortnode = xmlDocument.SelectSingleNode("/apptime/Sort");
                    // Rows follow Sort's document order, which sortAppTimeNodes writes largest
                    // time first.
                    string[,] titles = new string[sortnode.ChildNodes.Count, 2];

                    #region restore present titles
                    // Pre-fills every cell with an empty string, so rows beyond number never hold
                    // null.
                    for (int k = 0; k < titles.GetLength(0); k++)
                    {
                        for (int t = 0; t < titles.GetLength(1); t++)
                        {
                            titles[k, t] = "";
                        }
                    }

                    int titleCount = 0;

                    foreach (XmlElement title in sortnode)
                    {
                        // A number of 0 or below leaves every row empty.
                        if (titleCount >= number)
                            break;

                        titles[titleCount, 0] = title.Name;
                        titles[titleCount, 1] = title.InnerText;
                        titleCount = titleCount + 1;

                    }
                    #endregion

                    return titles;

                }

                return null;

            }
            catch
            {
                return null;
            }
        }



        #endregion
    }
}
