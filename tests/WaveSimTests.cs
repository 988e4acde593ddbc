using System.IO;
using Tests;
using Xunit;

namespace WaveSim.Tests
{
    public class LogXmlTests
    {
        readonly string folder = TestFiles.NewFolder();

        [Fact]
        public void XmlToCsvTakesTheModelFromTheFileAndSkipsUndatedSlots()
        {
            string log = TestFiles.WriteLog(folder, "T400", "2024/3/1", "", "null", "2024/2/27");
            string csv = Path.Combine(folder, "log.csv");

            XMLControler.XMLtoCSV(log, csv);

            string device = XmlCreater.GetSNCode() + "," + XmlCreater.GetMacAddress() + ",T400,windows,";
            Assert.Equal(new[] { device + "2024/3/1,10", device + "2024/2/27,40" }, File.ReadAllLines(csv));
        }
    }
}
