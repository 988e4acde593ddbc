/*
 * Reads machine identity values (a board serial number through WMI, a product name from the
 * registry and a network adapter MAC address) and maintains a log XML file that holds day_1 to
 * day_90 elements, each with date, time and upload children. Every editing method loads the whole
 * file, changes nodes by XPath and saves the file back to the same path, so calls on one file must
 * not overlap. The text "null" in a date marks an unused day, and the CSV export and the date
 * shift skip such days. Errors inside one day index are swallowed, while load and save errors
 * reach the caller except in writeXML and readXML.
 */
using System;
using System.Linq;
using System.Xml;
using System.Management;
using Microsoft.Win32;
using WaveSim;

namespace DemoApp_ScreenSaver
{
    class XMLControler
    {
        #region --- SN ---
        /// <summary>
        /// Runs a WMI query over Win32_BaseBoard; if several boards come back, the last serial
        /// wins. Returns an empty string when no board is found or the query throws a
        /// ManagementException, and a null SerialNumber also becomes empty through
        /// Convert.ToString.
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
        #region --- Read Model name from registry ---
        /// <summary>
        /// Reads SystemProductName under HKLM SYSTEM\HardwareConfig\Current. Returns the text
        /// "null" when the key is missing or reading throws, and returns the text of DEFAULT_VALUE
        /// when the value itself is missing.
        /// </summary>
        public static string get_Product_state()
        {
            const int DEFAULT_VALUE = 54088;
            string product_state = "null";
            const string registerKeyPath = @"SYSTEM\HardwareConfig\Current";
            RegistryKey rk = Registry.LocalMachine;
            RegistryKey registerKey = rk.OpenSubKey(registerKeyPath);

            if (registerKey == null)
            {
                return "null";
            }

            try
            {
                product_state = registerKey.GetValue("SystemProductName", DEFAULT_VALUE).ToString();
            }
            catch { }
            registerKey.Close();

            return product_state;
        }
        #endregion
        #region ---MacAddress---
        /// <summary>
        /// Keeps the last adapter configuration whose MacAddress is set, so the result depends on
        /// WMI enumeration order, and returns empty when no adapter has one. WMI errors are not
        /// caught here.
        /// </summary>
        public static string GetMacAddress()
        {
            string macAddress = "";
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (ManagementObject mo in moc)
                {
                    if (mo["MacAddress"] != null)
                    {
                        macAddress = mo["MacAddress"].ToString();
                    }
                    mo.Dispose();
                }
            }
            return macAddress;
        }
        #endregion

        #region --- Update log.xml ---
        /// <summary>
        /// Shifts the 90-day log down by one slot: day_i receives the old values of day_(i-1), the
        /// old day_90 is discarded, and day_1 is reset to the day after its old date with time 0
        /// and upload false. Example: if day_1 held date D and time 5, afterwards day_1 holds D+1
        /// and 0, and day_2 holds D and 5.
        /// </summary>
        public static void updateLogXML(string XmlName)
        {
            string[] s_date = new string[90];
            string[] s_time = new string[90];
            string[] s_upload = new string[90];

            //先跳到程式第二天,引數做準備
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the file are not fetched.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(XmlName);
            string todayDate = "";
            for (int i = 1; i <= 90; i++)
            {
                XmlNodeList nodeList = xmlDocument.SelectNodes("//day_" + i);
                if (nodeList != null)
                {
                    // A missing child or an unparseable day_1 date stops work on this day index
                    // only, and the loop goes on with the next index.
                    try
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            if (i == 1)
                            {
                                // The new date is the old day_1 date plus one day, parsed and
                                // formatted with the current culture, so the stored date must be
                                // in a form that culture parses.
                                DateTime oldDate = System.DateTime.Parse(node.SelectSingleNode("date").InnerText);
                                todayDate = oldDate.AddDays(1).ToShortDateString();
                            }

                            // This day's old values are saved before they are overwritten, and the
                            // next pass copies them from index i-2. Reading before writing is what
                            // keeps each old value from being lost.
                            s_date[i - 1] = node.SelectSingleNode("date").InnerText;
                            s_time[i - 1] = node.SelectSingleNode("time").InnerText;
                            s_upload[i - 1] = node.SelectSingleNode("upload").InnerText;
                            if (i == 1)
                            {
                                node.SelectSingleNode("date").InnerText = todayDate;
                                node.SelectSingleNode("time").InnerText = "0";
                                node.SelectSingleNode("upload").InnerText = "false";
                            }
                            else
                            {
                                node.SelectSingleNode("date").InnerText = s_date[i - 2];
                                node.SelectSingleNode("time").InnerText = s_time[i - 2];
                                node.SelectSingleNode("upload").InnerText = s_upload[i - 2];

                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            xmlDocument.Save(XmlName);
        }

        //--------------UpdateXMLForTest--------------
        public static void updateLogXML_ForTest(string XmlName)
        {

            // Same shift as updateLogXML, but all 90 days are read first, and day_1 gets today's
            // date instead of the day after its old date.
            string[] s_date = new string[90];
            string[] s_time = new string[90];
            string[] s_upload = new string[90];


            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(XmlName);
            for (int i = 1; i <= 90; i++)
            {
                XmlNodeList nodeList = xmlDocument.SelectNodes("//day_" + i);
                if (nodeList != null)
                {
                    try
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            s_date[i - 1] = node.SelectSingleNode("date").InnerText;
                            s_time[i - 1] = node.SelectSingleNode("time").InnerText;
                            s_upload[i - 1] = node.SelectSingleNode("upload").InnerText;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            //--launch first day
            XmlNodeList firstDayNodeList = xmlDocument.SelectNodes("//day_" + 1);
            if (firstDayNodeList != null)
            {
                try
                {
                    foreach (XmlNode node in firstDayNodeList)
                    {
                        // Built as year/month/day without zero padding, which does not follow the
                        // culture short date format that updateLogXML writes.
                        node.SelectSingleNode("date").InnerText = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day;
                        node.SelectSingleNode("time").InnerText = "0";
                        node.SelectSingleNode("upload").InnerText = "false";
                    }
                }
                catch (Exception)
                {

                }
            }

            //---launch----second to last day
            for (int j = 2; j <= 90; j++)
            {
                XmlNodeList nodeList = xmlDocument.SelectNodes("//day_" + j);
                if (nodeList != null)
                {
                    try
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            // Writing in index order works here because the first loop captured
                            // every old value before any write.
                            node.SelectSingleNode("date").InnerText = s_date[j - 2];
                            node.SelectSingleNode("time").InnerText = s_time[j - 2];
                            node.SelectSingleNode("upload").InnerText = s_upload[j - 2];
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }


            xmlDocument.Save(XmlName);
        }
        #endregion


        #region --- Write XML to Csv ---
        /// <summary>
        /// Writes one CSV line for each used day, containing serial, MAC, model, the fixed text
        /// windows, date and time, in day_1 to day_90 order. The output file is created or
        /// overwritten. The identity values are looked up once before the loop, and days whose date
        /// is "null" are skipped.
        /// </summary>
        public static void XMLtoCSV(string XmlName, string outFileName)
        {
            string MySN = GetSNCode();
            string MyMac = GetMacAddress();
            string ModelValue = get_Product_state();
            string Osvalue = "windows";
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(XmlName);
            using (System.IO.StreamWriter StreamWriter = new System.IO.StreamWriter(outFileName))
            {
                for (int j = 1; j <= 90; j++)
                {
                    XmlNodeList nodeList = xmlDocument.SelectNodes("//day_" + j);
                    if (nodeList != null)
                    {
                        try
                        {
                            foreach (XmlNode node in nodeList)
                            {

                                if (!node.SelectSingleNode("date").InnerText.Equals("null"))
                                {
                                    StreamWriter.WriteLine(MySN + "," + MyMac + "," + ModelValue + "," + Osvalue
                                        + "," + node.SelectSingleNode("date").InnerText + "," + node.SelectSingleNode("time").InnerText);
                                }

                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                }
            }
        }
        #endregion


        #region --- write & read & update XML
        /// <summary>
        /// 根據XML修改相應元素節點點的內容
        /// </summary>
        /// <param name="XmlName">XML檔名</param>
        /// <param name="NodeName">//node</param>
        /// <param name="eleName">元素名稱</param>
        /// <param name="value">元素值</param>
        /// <returns>成功回傳 TRUE 否則回傳 FALSE</returns>
        public static bool writeXML(string XmlName, string NodeName, string eleName, string value)
        {
            // Only the first node matched by the NodeName XPath is changed, because the method
            // saves and returns true during the first loop pass. No match, a missing eleName
            // child, or any load or save error returns false.
            try
            {
                XmlDocument xmlDocument = new XmlDocument(); //xml檔案
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(XmlName);

                XmlNodeList nodelist = xmlDocument.SelectNodes(NodeName);

                if (nodelist != null)
                {
                    foreach (XmlNode node in nodelist)
                    {
                        node.SelectSingleNode(eleName).InnerText = value;
                        xmlDocument.Save(XmlName);
                        return true;
                    }
                    return false;
                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// read XML
        /// </summary>
        /// <param name="XmlName">XML-file name</param>
        /// <param name="NodeName">//node</param>
        /// <param name="eleName">attribute</param>
        /// <returns>success:return attribute text value; fail:return empty string</returns>
        public static string readXML(string XmlName, string NodeName, string eleName)
        {
            // Returns the eleName text of the first matching node. If that child is missing, the
            // null access throws and the second loop retries the first node's en-us child. If that
            // child is also missing, or nothing matches, or loading fails, the method returns an
            // empty string.
            try
            {
                XmlDocument xmlDocument = new XmlDocument(); //xml檔案
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(XmlName);

                //取得XmlNode列表即透過檢視XML節點來找到我們要求的節點 
                XmlNodeList nodelist = xmlDocument.SelectNodes(NodeName);

                if (nodelist != null)
                {
                    try
                    {
                        foreach (XmlNode node in nodelist)
                        {
                            return node.SelectSingleNode(eleName).InnerText;
                        }

                    }
                    catch (Exception)
                    {

                    }

                    try
                    {

                        foreach (XmlNode node in nodelist)
                        {
                            return node.SelectSingleNode("en-us").InnerText;
                        }

                    }
                    catch (Exception)
                    {

                    }


                    return "";
                }
                else
                    return "";

            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region ---update model_value and sn_value---
        /// <summary>
        /// Rewrites the value child of every model and sn element with the current product name and
        /// board serial, and GetSNCode runs a WMI query once for each sn element. Exceptions are
        /// not caught, so a missing value child stops the method before the save.
        /// </summary>
        public static void updateLogSN_Model(string XmlName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(XmlName);

            #region -- For Model  --
            XmlNodeList nodeList = xmlDocument.SelectNodes("//model");
            if (nodeList != null)
            {
                foreach (XmlNode node in nodeList)
                {
                    node.SelectSingleNode("value").InnerText = Registry_Control.get_Product_state();
                }
            }
            #endregion

            #region -- For SN --
            XmlNodeList snNodeList = xmlDocument.SelectNodes("//sn");
            if (snNodeList != null)
            {
                foreach (XmlNode node in snNodeList)
                {
                    node.SelectSingleNode("value").InnerText = GetSNCode();
                }
            }
            #endregion
            xmlDocument.Save(XmlName);
        }
        #endregion

        #region ---update day---
        /// <summary>
        /// Moves every used date by days, and a negative count moves dates back. Example: days = 3
        /// turns date D into D+3 in the current culture's short date format. Dates equal to "null"
        /// are left alone, while an unparseable date throws, the error is swallowed, and the loop
        /// goes on with the next index.
        /// </summary>
        public static void updateLogXMLDays(string XmlName,int days)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(XmlName);

            for (int i = 1; i <= 90; i++)
            {
                XmlNodeList nodeList = xmlDocument.SelectNodes("//day_" + i);
                if (nodeList != null)
                {
                    try
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            if (!node.SelectSingleNode("date").InnerText.Equals("null"))
                            {
                                node.SelectSingleNode("date").InnerText = System.Convert.ToDateTime(node.SelectSingleNode("date").InnerText).AddDays(days).ToShortDateString();
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            xmlDocument.Save(XmlName);
        }
        #endregion
    }
}
