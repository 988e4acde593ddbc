using System;
using System.IO;
using System.Xml;
using Xunit;

// The registry, ReadSrc's blocks and the log state are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class TestFiles
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wavesim-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes log.xml in the layout CreateLogXml writes. Slot i gets dates[i-1] (else "null")
        /// and the time i*10 when it has a date.
        /// </summary>
        public static string WriteLog(string folder, string model, params string[] dates)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement log = doc.CreateElement("log");
            foreach (string name in new[] { "model", "sn", "mac", "os", "type", "first_live_date", "last_live_date" })
            {
                XmlElement element = doc.CreateElement(name);
                element.AppendChild(doc.CreateElement("value")).InnerText = name == "model" ? model : "null";
                log.AppendChild(element);
            }
            for (int i = 1; i <= 90; i++)
            {
                string date = i <= dates.Length ? dates[i - 1] : "null";
                XmlElement day = doc.CreateElement("day_" + i);
                day.AppendChild(doc.CreateElement("date")).InnerText = date;
                day.AppendChild(doc.CreateElement("time")).InnerText = date == "null" ? "null" : (i * 10).ToString();
                day.AppendChild(doc.CreateElement("upload")).InnerText = i == 1 ? "false" : "true";
                log.AppendChild(day);
            }
            doc.AppendChild(log);
            string file = Path.Combine(folder, "log.xml");
            doc.Save(file);
            return file;
        }

        public static string Read(string file, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectSingleNode(xpath).InnerText;
        }

        /// <summary>
        /// writeXML changes the first match and saves it, false when nothing matches; readXML
        /// falls back to en-us, and gives "" for a missing file or element.
        /// </summary>
        public static void CheckWriteAndReadXml(string folder, Func<string, string, string, string, bool> writeXML, Func<string, string, string, string> readXML)
        {
            string log = WriteLog(folder, "m", "2024/3/1", "2024/2/29");

            Assert.True(writeXML(log, "//day_1 | //day_2", "time", "77"));
            Assert.Equal("77", readXML(log, "//day_1", "time"));
            Assert.Equal("20", readXML(log, "//day_2", "time"));
            Assert.False(writeXML(log, "//day_91", "time", "1"));
            Assert.False(writeXML(log, "//day_1", "missing", "1"));
            Assert.Equal("", readXML(Path.Combine(folder, "none.xml"), "//day_1", "time"));
            Assert.Equal("", readXML(log, "//day_1", "missing"));

            string country = Path.Combine(folder, "country.xml");
            File.WriteAllText(country, "<Response><CountryName><en-us>Taiwan</en-us></CountryName></Response>");
            Assert.Equal("Taiwan", readXML(country, "//CountryName", "zh-tw"));
        }

        public static string Today()
        {
            return DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
        }
    }
}
