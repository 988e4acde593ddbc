/*
 * Reads and rewrites log.xml-style documents that hold a model value plus day_1 to day_90
 * elements, each with date, time and upload children. The update methods move every day's values
 * one slot down so day_1 can take a fresh day. XMLtoCSV flattens the days into comma-separated
 * lines, and readXML and writeXML get or set one child under any XPath. Each method loads the file
 * itself and saves it when it changed something, so calls share no state.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace WaveSim
{
	class XMLControler
	{
		// Function: for /data/log/log.xml
		// read the model name
		public static string LoadLogModel(string XmlName) //load Model
		{
			// Returns the value text of the first model element in document order; a model without
			// a value child throws a NullReferenceException to the caller.
			XmlDocument XDoc = new XmlDocument();
			XDoc.Load(XmlName);
			XmlNodeList nodeList = XDoc.SelectNodes("//model");
			if (nodeList != null)
			{
				foreach (XmlNode node in nodeList)
				{
					return node.SelectSingleNode("value").InnerText;
				}
			}
			else
			{
				return "";
			}
			return "";
		}

		// Function: for /data/log/log.xml
		public static void XMLtoCSV(string XmlName, string outFileName) //change xml to csv
		{
			// The serial number and MAC come from the live machine through XmlCreater, not from
			// the sn and mac stored in the log file.
			string loadSN = XmlCreater.GetSNCode();
			string loadMAC = XmlCreater.GetMacAddress();
			string loadModel = "";
			string loadOS = "windows";

			XmlDocument XDoc = new XmlDocument();
			XDoc.Load(XmlName);

			//write csv
			StreamWriter strWriter = new StreamWriter(outFileName);
			try
			{
				//get model name
				XmlNodeList nodeList = XDoc.SelectNodes("//model");
				// When several model elements exist, the last one's value wins.
				if (nodeList != null)
				{
					foreach (XmlNode node in nodeList)
					{
						loadModel = node.SelectSingleNode("value").InnerText;
					}
				}

				//get time
				XmlNodeList dayNodeList;
				// Writes one line per day whose date is neither "null" nor empty, day_1 first. The
				// fields are serial, MAC, model, OS, date and time, joined as they stand, with no
				// header row.
				for (int i = 1; i <= 90; i++)
				{
					dayNodeList = XDoc.SelectNodes("//day_" + i);
					if (dayNodeList != null)
					{
						// An error in one day, such as a missing time child, skips that day and
						// the loop moves on to the next.
						try
						{
							foreach (XmlNode node in dayNodeList)
							{
								if (!node.SelectSingleNode("date").InnerText.Equals("null") &&
									!node.SelectSingleNode("date").InnerText.Equals(""))
								{
									strWriter.WriteLine(loadSN + "," +
										loadMAC + "," +
										loadModel + "," +
										loadOS + "," +
										node.SelectSingleNode("date").InnerText + "," +
										node.SelectSingleNode("time").InnerText);
								}
							}
						}
						catch (Exception ex)
						{
						}
					}
				}
			}
			finally
			{
				// Closes the writer even when something outside the inner catch throws, so the
				// output file is released.
				strWriter.Close();
			}
		}

		// Function: for /data/log/log.xml
		public static bool writeXML(string XmlName, string NodeName, string eleName, string value) //save vaule into xml node
		{
			try
			{
				XmlDocument myXmlDoc = new XmlDocument();
				myXmlDoc.Load(XmlName);
				// NodeName is an XPath; only the first match is changed, and the file is saved at
				// once. Returns false when nothing matches, when the match lacks eleName, or on
				// any load or save error.
				XmlNodeList nodeList = myXmlDoc.SelectNodes(NodeName);
				if (nodeList != null)
				{
					foreach (XmlNode node in nodeList)
					{
						
						node.SelectSingleNode(eleName).InnerText = value;
						myXmlDoc.Save(XmlName);
						return true;
						
					}
					return false;
					
				}
				return false;
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		// Function: for /data/log/log.xml
		// shift the days down, day_1 becomes the day after the old day_1
		public static void updateNoRunDaysLogXML(string XmlName) //update sleep log
		{
			// Index i-1 keeps the old values of day_i, so day_i can copy day_(i-1)'s values after
			// day_(i-1) has already been overwritten.
			string[] tempDate = new string[90];
			string[] tempTime = new string[90];
			string[] tempUpload = new string[90];
			
			//load data
			XmlDocument myXmlDoc = new XmlDocument();
			myXmlDoc.Load(XmlName);

			string firstday = "";
			for (int i = 1; i <= 90; i++)
			{
				XmlNodeList nodeList = myXmlDoc.SelectNodes("//day_" + i);
				if (nodeList != null)
				{
					try
					{
						foreach (XmlNode node in nodeList)
						{
							// day_1's new date is its old date plus one day, written as
							// year/month/day without zero padding (month 3, not 03). If the old
							// date does not parse, the exception is swallowed and day_1 keeps its
							// values.
							if (i == 1)
							{
								firstday = DateTime.Parse(node.SelectSingleNode("date").InnerText).AddDays(1).Year + "/" +
									DateTime.Parse(node.SelectSingleNode("date").InnerText).AddDays(1).Month + "/" +
									DateTime.Parse(node.SelectSingleNode("date").InnerText).AddDays(1).Day;
							}
							tempDate[i - 1] = node.SelectSingleNode("date").InnerText;
							tempTime[i - 1] = node.SelectSingleNode("time").InnerText;
							tempUpload[i - 1] = node.SelectSingleNode("upload").InnerText;
							if (i == 1)
							{
								node.SelectSingleNode("date").InnerText = firstday;
								node.SelectSingleNode("time").InnerText = "0";
								node.SelectSingleNode("upload").InnerText = "false";
							}
							else
							{
								// This relies on i increasing, because tempDate[i-2] was filled on
								// the previous pass. The old day_90 values are read but copied
								// nowhere, so they drop off the end.
								node.SelectSingleNode("date").InnerText = tempDate[i - 2];
								node.SelectSingleNode("time").InnerText = tempTime[i - 2];
								node.SelectSingleNode("upload").InnerText = tempUpload[i - 2];
							}
						}
					}
					catch (Exception e)
					{
					}
				}
			}


			//save data
			myXmlDoc.Save(XmlName);
		}

		// Function: for /data/log/log.xml
		public static void updateLogXML_ForTest(string XmlName) //update sleep log
		{
			// Makes the same shift as updateLogXML, but in separate passes: it reads every day
			// first, then sets day_1 to today, then gives day_2..day_90 the copied values.
			string[] tempDate = new string[90];
			string[] tempTime = new string[90];
			string[] tempUpload = new string[90];
			
			//load data
			XmlDocument myXmlDoc = new XmlDocument();
			myXmlDoc.Load(XmlName);

			for (int i = 1; i <= 90; i++)
			{
				XmlNodeList nodeList = myXmlDoc.SelectNodes("//day_" + i);
				if (nodeList != null)
				{
					try
					{
						foreach (XmlNode node in nodeList)
						{
							tempDate[i - 1] = node.SelectSingleNode("date").InnerText;
							tempTime[i - 1] = node.SelectSingleNode("time").InnerText;
							tempUpload[i - 1] = node.SelectSingleNode("upload").InnerText;
						}
					}
					catch (Exception e)
					{
					}
				}
			}
			
			//set today in day_1
			XmlNodeList firstDayNodeList = myXmlDoc.SelectNodes("//day_" + 1);
			if (firstDayNodeList != null)
			{
				try
				{
					foreach (XmlNode node in firstDayNodeList)
					{
						node.SelectSingleNode("date").InnerText = DateTime.Now.Year + "/" +
								DateTime.Now.Month + "/" + DateTime.Now.Day;
						node.SelectSingleNode("time").InnerText = "0";
						node.SelectSingleNode("upload").InnerText = "false";
					}
				}
				catch (Exception e)
				{
				}
			}
			

			//update other
			for (int i = 2; i <= 90; i++)
			{
				XmlNodeList nodeList = myXmlDoc.SelectNodes("//day_" + i);
				if (nodeList != null)
				{
					try
					{
						foreach (XmlNode node in nodeList)
						{
							node.SelectSingleNode("date").InnerText = tempDate[i - 2];
							node.SelectSingleNode("time").InnerText = tempTime[i - 2];
							node.SelectSingleNode("upload").InnerText = tempUpload[i - 2];
						}
					}
					catch (Exception e)
					{
					}
				}
			}
			
			//save data
			myXmlDoc.Save(XmlName);
		}


		// Function: for log.xml
		public static void updateLogXML(string XmlName) //update sleep log
		{
			string[] tempDate = new string[90];
			string[] tempTime = new string[90];
			string[] tempUpload = new string[90];
			
			//load data
			XmlDocument myXmlDoc = new XmlDocument();
			myXmlDoc.Load(XmlName);

			string firstday = "";
			for (int i = 1; i <= 90; i++)
			{
				XmlNodeList nodeList = myXmlDoc.SelectNodes("//day_" + i);
				if (nodeList != null)
				{
					try
					{
						foreach (XmlNode node in nodeList)
						{
							// Makes the same one-pass shift as updateNoRunDaysLogXML, except that
							// day_1 gets today's date instead of the day after its old date.
							if (i == 1)
							{
								firstday = DateTime.Now.Year + "/" +
									DateTime.Now.Month + "/" + DateTime.Now.Day;
							}
							tempDate[i - 1] = node.SelectSingleNode("date").InnerText;
							tempTime[i - 1] = node.SelectSingleNode("time").InnerText;
							tempUpload[i - 1] = node.SelectSingleNode("upload").InnerText;
							if (i == 1)
							{
								node.SelectSingleNode("date").InnerText = firstday;
								node.SelectSingleNode("time").InnerText = "0";
								node.SelectSingleNode("upload").InnerText = "false";
							}
							else
							{
								node.SelectSingleNode("date").InnerText = tempDate[i - 2];
								node.SelectSingleNode("time").InnerText = tempTime[i - 2];
								node.SelectSingleNode("upload").InnerText = tempUpload[i - 2];
							}
						}
					}
					catch (Exception e)
					{
					}
				}
			}


			//save data
			myXmlDoc.Save(XmlName);
		}

		// Function: for /data/log/log.xml
		public static string readXML(string XmlName, string NodeName, string eleName) //get vaule from xml node
		{
			try
			{
				XmlDocument myXmlDoc = new XmlDocument();
				myXmlDoc.Load(XmlName);
				// NodeName is an XPath; only the first match is read.
				XmlNodeList nodeList = myXmlDoc.SelectNodes(NodeName);
				if (nodeList != null)
				{
					try
					{
						foreach (XmlNode node in nodeList)
						{
							// A missing eleName child throws inside this try, and control falls
							// through to the en-us lookup below.
							return node.SelectSingleNode(eleName).InnerText;
						}
					}
					catch (Exception ex)
					{
					}

					//this for count.xml's ip to country name
					try
					{
						foreach (XmlNode node in nodeList)
						{
							return node.SelectSingleNode("en-us").InnerText;
						}
					}
					catch (Exception ex)
					{
					}
					// Returns an empty string when nothing matches or neither child exists;
					// callers cannot tell this from a stored empty value.
					return "";
				}
				return "";
			}
			catch (Exception ex)
			{
				return "";
			}
		}
	}
}
