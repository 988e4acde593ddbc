/*
 * Builds the program's XML files from scratch and reads machine identity through WMI. Each Create
 * method builds a whole document in memory and saves it over any existing file: color.xml under
 * ProgramDataPath, and log.xml, country.xml and apptime.xml under LogPath. GetMacAddress and
 * GetSNCode feed both CreateLogXml and XMLControler's CSV export. The apptime methods form a
 * sequence: insertAppTimeNodes stores a number per name under Apps, sortAppTimeNodes rebuilds Sort
 * from Apps in descending order, and readAppTimeNodesSort reads the top rows back from Sort.
 */
using System;
using System.Xml;
using System.IO;
using System.Management;

namespace WaveSim
{
    class XmlCreater
    {
        /// <summary>
        /// Writes six sections under a color root, each with a value child set to #FFFFFFFF.
        /// </summary>
        public static void CreateColorXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlElem = xmlDoc.CreateElement("color");

			//mian color
			XmlElement main = xmlDoc.CreateElement("main");
			XmlElement main_value = xmlDoc.CreateElement("value");
			main_value.InnerText = "#FFFFFFFF";
			main.AppendChild(main_value);
			xmlElem.AppendChild(main);

			//video color
			XmlElement video = xmlDoc.CreateElement("video");
			XmlElement video_value = xmlDoc.CreateElement("value");
			video_value.InnerText = "#FFFFFFFF";
			video.AppendChild(video_value);
			xmlElem.AppendChild(video);

			//features color
			XmlElement features = xmlDoc.CreateElement("features");
			XmlElement features_value = xmlDoc.CreateElement("value");
			features_value.InnerText = "#FFFFFFFF";
			features.AppendChild(features_value);
			xmlElem.AppendChild(features);

			//related color
			XmlElement related = xmlDoc.CreateElement("related");
			XmlElement related_value = xmlDoc.CreateElement("value");
			related_value.InnerText = "#FFFFFFFF";
			related.AppendChild(related_value);
			xmlElem.AppendChild(related);

			//accessories color
			XmlElement accessories = xmlDoc.CreateElement("accessories");
			XmlElement accessories_value = xmlDoc.CreateElement("value");
			accessories_value.InnerText = "#FFFFFFFF";
			accessories.AppendChild(accessories_value);
			xmlElem.AppendChild(accessories);

			//spec color
			XmlElement spec = xmlDoc.CreateElement("spec");
			XmlElement spec_value = xmlDoc.CreateElement("value");
			spec_value.InnerText = "#FFFFFFFF";
			spec.AppendChild(spec_value);
			xmlElem.AppendChild(spec);


            xmlDoc.AppendChild(xmlElem);
            // Creates the data\setting folder when it is missing, so Save does not fail on an
            // absent directory.
            string tempXmlSavePath = Window1.ProgramDataPath + @"\data\setting";
            if (!Directory.Exists(tempXmlSavePath))
            {
                Directory.CreateDirectory(tempXmlSavePath);
            }
            xmlDoc.Save(tempXmlSavePath + "\\" + "color.xml");
        }
        
		// Function: Get the MAC Address of this device
		public static string GetMacAddress()
		{
			string returnMacAddress = "";
			// Walks every Win32_NetworkAdapterConfiguration instance and keeps the last one with a
			// non-null MacAddress. With several adapters, the result depends on WMI enumeration
			// order; with none, it returns an empty string.
			using (ManagementClass MC = new ManagementClass("Win32_NetworkAdapterConfiguration"))
			using (ManagementObjectCollection MOC = MC.GetInstances())
			{
				foreach (ManagementObject MO in MOC)
				{
					if (MO["MacAddress"] != null)
					{
						returnMacAddress = MO["MacAddress"].ToString();
						
					}
					// Disposes each object as the loop moves on; the using blocks dispose the
					// class and the collection.
					MO.Dispose();
				}
			}
			return returnMacAddress;
		}

		// Function: Get the Serial number of this device
		public static string GetSNCode()
		{
			string mainboard = "";
			try
			{
				// Reads SerialNumber from every Win32_BaseBoard and keeps the last one.
				// Convert.ToString turns a null serial into an empty string, and a swallowed
				// ManagementException also leaves an empty string.
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard"))
				using (ManagementObjectCollection boards = searcher.Get())
				{
					foreach (ManagementObject board in boards)
					{
						mainboard = Convert.ToString(board["SerialNumber"]);

					}
				}
			}
			catch (ManagementException ex)
			{
			}
			return mainboard;
		}


		/************************************************
		 *                                              *
		 *          紀錄機台歷史紀錄資訊的XML            *
		 *                                              *
		 ***********************************************/
		public static void CreateLogXml()
		{
			// Builds the layout that XMLControler's day methods read: fixed header elements, then
			// day_1..day_90, each with date, time and upload children.
			XmlDocument TheXmlDoc = new XmlDocument();

			//global log data
			XmlElement element_log = TheXmlDoc.CreateElement("log");

			//model
			XmlElement model = TheXmlDoc.CreateElement("model");
			XmlElement model_value = TheXmlDoc.CreateElement("value");
			model_value.InnerText = "";
			model.AppendChild(model_value);
			element_log.AppendChild(model);

			//sn
			XmlElement sn = TheXmlDoc.CreateElement("sn");
			XmlElement sn_value = TheXmlDoc.CreateElement("value");
			// Serial and MAC are captured once, at creation; XMLtoCSV later queries them fresh
			// instead of reading these.
			sn_value.InnerText = GetSNCode();
			sn.AppendChild(sn_value);
			element_log.AppendChild(sn);

			//mac
			XmlElement mac = TheXmlDoc.CreateElement("mac");
			XmlElement mac_value = TheXmlDoc.CreateElement("value");
			mac_value.InnerText = GetMacAddress();
			mac.AppendChild(mac_value);
			element_log.AppendChild(mac);

			//os
			XmlElement os = TheXmlDoc.CreateElement("os");
			XmlElement os_value = TheXmlDoc.CreateElement("value");
			os_value.InnerText = "windows";
			os.AppendChild(os_value);
			element_log.AppendChild(os);

			//type
			XmlElement type = TheXmlDoc.CreateElement("type");
			XmlElement type_value = TheXmlDoc.CreateElement("value");
			type_value.InnerText = "screen_saver";
			type.AppendChild(type_value);
			element_log.AppendChild(type);

			//first_live_day
			XmlElement first_live_date = TheXmlDoc.CreateElement("first_live_date");
			XmlElement first_live_date_value = TheXmlDoc.CreateElement("value");
			first_live_date_value.InnerText = "null";
			first_live_date.AppendChild(first_live_date_value);
			element_log.AppendChild(first_live_date);

			//last_live_day
			XmlElement last_live_date = TheXmlDoc.CreateElement("last_live_date");
			XmlElement last_live_date_value = TheXmlDoc.CreateElement("value");
			last_live_date_value.InnerText = "null";
			last_live_date.AppendChild(last_live_date_value);
			element_log.AppendChild(last_live_date);

			
			// day_1 holds today as year/month/day with no zero padding, and its time is "0".
			// day_2..day_90 hold the text "null", which XMLtoCSV skips.
			for (int i = 1; i <= 90; i++)
			{
				if (i == 1)
				{
					//day_1 - TODAY
					XmlElement day = TheXmlDoc.CreateElement("day_" + i);

					//date
					XmlElement day_date = TheXmlDoc.CreateElement("date");
					day_date.InnerText = DateTime.Now.Year + "/" +
						DateTime.Now.Month + "/" + DateTime.Now.Day;//get date time
					day.AppendChild(day_date);

					//time
					XmlElement day_time = TheXmlDoc.CreateElement("time");
					day_time.InnerText = "0";
					day.AppendChild(day_time);

					//isUpload
					XmlElement upload = TheXmlDoc.CreateElement("upload");
					upload.InnerText = "false";
					day.AppendChild(upload);

					element_log.AppendChild(day);
				}
				else
				{
					//day_2~90 - NON TODAY
					XmlElement day = TheXmlDoc.CreateElement("day_" + i);

					//date
					XmlElement day_date = TheXmlDoc.CreateElement("date");
					day_date.InnerText = "null";
					day.AppendChild(day_date);

					//time
					XmlElement day_time = TheXmlDoc.CreateElement("time");
					day_time.InnerText = "null";
					day.AppendChild(day_time);

					//isUpload
					XmlElement upload = TheXmlDoc.CreateElement("upload");
					upload.InnerText = "false";
					day.AppendChild(upload);

					element_log.AppendChild(day);
				}
			}
		

			TheXmlDoc.AppendChild(element_log);
			// Unlike CreateColorXml, this creates no folder, so LogPath must already exist for
			// Save to succeed.
			TheXmlDoc.Save(Window1.LogPath + "\\" + "log.xml");
		}
		/************************************************
		 *              紀錄機台歷史紀錄資訊的XML 2             *
		 ***********************************************/
		public static void CreateLiveTimeLogXml()
		{
			// Saves a different layout, with no day_N elements, to the same log.xml path as
			// CreateLogXml. Whichever runs last decides the file's layout and whether
			// XMLControler's day methods find anything.
			XmlDocument TheXmlDoc = new XmlDocument();

			//global log data
			XmlElement element_log = TheXmlDoc.CreateElement("log");

			//element_log -- total live days
			XmlElement total_live_day = TheXmlDoc.CreateElement("total_live_day");
			XmlElement total_live_day_value = TheXmlDoc.CreateElement("value");
			total_live_day_value.InnerText = "1";
			total_live_day.AppendChild(total_live_day_value);
			element_log.AppendChild(total_live_day);

			//element_log -- today live hours
			XmlElement today_live_hour = TheXmlDoc.CreateElement("today_live_hour");
			XmlElement today_live_hour_value = TheXmlDoc.CreateElement("value");
			today_live_hour_value.InnerText = "0";
			today_live_hour.AppendChild(today_live_hour_value);
			element_log.AppendChild(today_live_hour);

			//element_log -- total hours
			XmlElement total_hour = TheXmlDoc.CreateElement("total_hour");
			XmlElement total_hour_value = TheXmlDoc.CreateElement("value");
			total_hour_value.InnerText = "0";
			total_hour.AppendChild(total_hour_value);
			element_log.AppendChild(total_hour);

			//element_log -- first day
			XmlElement startDate = TheXmlDoc.CreateElement("first_live_date");
			XmlElement startDate_value = TheXmlDoc.CreateElement("value");
			startDate_value.InnerText = "";
			startDate.AppendChild(startDate_value);
			element_log.AppendChild(startDate);

			//element_log -- last day
			XmlElement endDate = TheXmlDoc.CreateElement("last_live_date");
			XmlElement endDate_value = TheXmlDoc.CreateElement("value");
			endDate_value.InnerText = "0";
			endDate.AppendChild(endDate_value);
			element_log.AppendChild(endDate);

			//7天的纪录
			XmlElement day7 = TheXmlDoc.CreateElement("record_7days");
			XmlElement day7_value = TheXmlDoc.CreateElement("value");
			day7_value.InnerText = "";
			day7.AppendChild(day7_value);
			element_log.AppendChild(day7);


			XmlElement upload = TheXmlDoc.CreateElement("upload_log");
			XmlElement upload_value = TheXmlDoc.CreateElement("value");
			upload_value.InnerText = "";
			upload.AppendChild(upload_value);
			element_log.AppendChild(upload);


			TheXmlDoc.AppendChild(element_log);
			TheXmlDoc.Save(Window1.LogPath + "\\" + "log.xml");
		}
		/***********************************************
		 *            保存国家IP的XML                  *
		 ***********************************************/
		public static void CreateCountryXml(string ip,string countryName,string countryCode,string city,string Latitude,string Longitude)
		{
			// Stores the six arguments unchanged, each in a value child of its own element under a
			// Response root.
			XmlDocument TheXmlDoc = new XmlDocument();

			//global country data
			XmlElement element_Xml = TheXmlDoc.CreateElement("Response");

			XmlElement iptag = TheXmlDoc.CreateElement("IP");
			XmlElement ipvalue = TheXmlDoc.CreateElement("value");
			ipvalue.InnerText = ip;
			iptag.AppendChild(ipvalue);
			element_Xml.AppendChild(iptag);

			XmlElement countryNameTag= TheXmlDoc.CreateElement("CountryName");
			XmlElement countryNamevalue = TheXmlDoc.CreateElement("value");
			countryNamevalue.InnerText = countryName;
			countryNameTag.AppendChild(countryNamevalue);
			element_Xml.AppendChild(countryNameTag);

			XmlElement countryCodeTag = TheXmlDoc.CreateElement("CountryCode");
			XmlElement countryCodevalue = TheXmlDoc.CreateElement("value");
			countryCodevalue.InnerText = countryCode;
			countryCodeTag.AppendChild(countryCodevalue);
			element_Xml.AppendChild(countryCodeTag);

			XmlElement cityTag = TheXmlDoc.CreateElement("City");
			XmlElement cityvalue = TheXmlDoc.CreateElement("value");
			cityvalue.InnerText = city;
			cityTag.AppendChild(cityvalue);
			element_Xml.AppendChild(cityTag);

			XmlElement LatitudeTag = TheXmlDoc.CreateElement("Latitude");
			XmlElement Latitudevalue = TheXmlDoc.CreateElement("value");
			Latitudevalue.InnerText = Latitude;
			LatitudeTag.AppendChild(Latitudevalue);
			element_Xml.AppendChild(LatitudeTag);

			XmlElement LongitudeTag = TheXmlDoc.CreateElement("Longitude");
			XmlElement Longitudevalue = TheXmlDoc.CreateElement("value");
			Longitudevalue.InnerText = Longitude;
			LongitudeTag.AppendChild(Longitudevalue);
			element_Xml.AppendChild(LongitudeTag);

			TheXmlDoc.AppendChild(element_Xml);
			TheXmlDoc.Save(Window1.LogPath + "\\" + "country.xml");
		}

		/************************************************
		 *                                              *
		 *          紀錄程式運行時間的XML                *
		 *                                              *
		 ***********************************************/
		public static void CreateAppTimeXml()
		{
			// Creates an apptime root with empty Apps and Sort children. The other apptime methods
			// expect both, and without them they end in their catch blocks.
			XmlDocument TheXmlDoc = new XmlDocument();

			//global log data
			XmlElement element_log = TheXmlDoc.CreateElement("apptime");

			//apps
			XmlElement apps = TheXmlDoc.CreateElement("Apps");
			element_log.AppendChild(apps);

			XmlElement sort = TheXmlDoc.CreateElement("Sort");
			element_log.AppendChild(sort);

			TheXmlDoc.AppendChild(element_log);
			TheXmlDoc.Save(Window1.LogPath + "\\" + "apptime.xml");
		}


		public static string readAppTimeNodes(string nodenames)//读取节点文本
		{
			try
			{
				// nodenames is an XPath relative to Apps. Returns "0" when the file is missing,
				// when the node is absent, or on any error, such as Apps being missing.
				string path = Window1.LogPath + "\\" + "apptime.xml";
				if (File.Exists(path))
				{
					XmlDocument XDoc = new XmlDocument();
					XDoc.Load(path);

					XmlNode root = XDoc.SelectSingleNode("/apptime/Apps");
					XmlNode node = root.SelectSingleNode(nodenames);
					if (node == null)
					{
						return "0";
					}
					else
					{
						return node.InnerText;
					}
				}
			}
			catch
			{
				return "0";
			}
			return "0";
		}
		public static bool insertAppTimeNodes(string nodenames, string nodevalues)//保存节点
		{
			try
			{
				string path = Window1.LogPath + "\\" + "apptime.xml";
				if (File.Exists(path))
				{
					XmlDocument XDoc = new XmlDocument();
					XDoc.Load(path);

					XmlNode root = XDoc.SelectSingleNode("/apptime/Apps");
					// nodenames serves both as an XPath for the lookup and as an element name for
					// CreateElement, so it must be a plain XML name. An invalid name throws, and
					// the method returns false.
					XmlNode node = root.SelectSingleNode(nodenames);
					if (node == null)
					{
						XmlElement nodename = XDoc.CreateElement(nodenames);
						nodename.InnerText = nodevalues;
						root.AppendChild(nodename);
					}
					else
					{
						node.InnerText = nodevalues;
					}

					XDoc.Save(path);
					return true;
				}
			}
			catch
			{
				return false;
			}
			// Also returns false when apptime.xml does not exist; the file is not created here.
			return false;
		}


		            //临时记录数组生成和排序方法
		public static void sortAppTimeNodes() {
			try
            {
				string path = Window1.LogPath + "\\apptime.xml";
				if (File.Exists(path))
				{
					string[] names;      //名称
					double[] values;     //数值
		            //定义负责排序的节点
                    XmlDocument XDoc =new XmlDocument();
					XDoc.Load(path);
					XmlNode root= XDoc.SelectSingleNode("/apptime/Apps");
					// The arrays are sized to every child node of Apps. The foreach below casts
					// each child to XmlElement, so a comment or text child throws and the catch
					// leaves the file unsaved.
					names=new string[root.ChildNodes.Count];
					values=new double[root.ChildNodes.Count];
		            int a=0;//这个数是当做数组来记录节点下面有多少个子节点
					foreach(XmlElement xe in root)
                    {
		                  names[a]=xe.Name;
		                  // double.Parse uses the current culture; a value it cannot read aborts
		                  // the whole sort and nothing is saved.
		                  values[a]=double.Parse(xe.InnerText);
		                  a++;
                    }
		            //根据数组的长度来创建临时变量进行name和value的替换
		                  for(int i=0;i<names.Length;i++)
                          {
		                      // Bubble sort into descending order, with names.Length passes of
		                      // adjacent swaps. Because the test is a strict <, equal values never
		                      // swap and ties keep their Apps order. Example: A=5, B=9, C=2
		                      // becomes B, A, C after the first pass.
		                      for(int b=0;b<names.Length-1;b++) 
                              {
		                          if(values[b]<values[b+1])
                                  {
		                              string tmpName;
		                              tmpName=names[b];
		                              names[b]=names[b+1];
		                              names[b+1]=tmpName;
		                              double tmpValue;
		                              tmpValue=values[b];
		                              values[b]=values[b+1];
		                              values[b+1]=tmpValue;
		                          }
		                      }
		                  }
		            //重绘节点sort
                      XmlNode sorts=XDoc.SelectSingleNode("/apptime/Sort");
		            // 清空所有子节点
		             sorts.RemoveAll();
		            //创建节点
		            for (int i = 0; i < names.Length; i++)
                    {
		                // Sort has just been emptied, so the rebuilt list replaces earlier results
		                // instead of adding to them. Values are written back in the current
		                // culture's number format.
		                XmlElement xele=XDoc.CreateElement(names[i]);
		                xele.InnerText=""+values[i];
		                sorts.AppendChild(xele);
		             }
		                  XDoc.Save(path);//保存修改好的xml
		         }
		    }
		    catch
			{}     
		 }  

		/// <summary>
		/// number limits how many rows are filled, not the array size: there is one row per Sort
		/// child, and rows past number stay as empty strings. Example: 5 Sort children with number
		/// 3 give 5 rows, the last two holding "" and "". Returns null when the file is missing or
		/// on any error, such as Sort being absent.
		/// </summary>
		public static string[,] readAppTimeNodesSort(int number)
		{
			try
			{
				string path = Window1.LogPath + "\\apptime.xml";
				if (File.Exists(path))
				{
					XmlDocument XDoc = new XmlDocument();
					XDoc.Load(path);
					XmlNode sortNode = XDoc.SelectSingleNode("/apptime/Sort");

					string[,] titles = new string[sortNode.ChildNodes.Count, 2];
					for (int i = 0; i < titles.GetLength(0); i++)
					{
						for (int j = 0; j < titles.GetLength(1); j++)
						{
							titles[i, j] = "";
						}
					}
					int a = 0;
					foreach (XmlElement xe in sortNode)
					{
						if (a >= number)
						{
							break;
						}
						titles[a, 0] = xe.Name;
						titles[a, 1] = xe.InnerText;
						a++;
					}
					return titles;
				}
			}
			catch
			{
				return null;
			}
			return null;
		}



	}
}
