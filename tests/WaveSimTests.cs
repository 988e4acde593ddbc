using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Tests;
using WaveSim.MisWebService;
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

    public class UploadTests
    {
        [Fact]
        public void SaveDataSendsRecordsAndReturnsTheServiceAnswer()
        {
            string records = Path.Combine(TestFiles.NewFolder(), "records.csv");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port + "/";
            Thread service = new Thread(() => ScreenSavingService.Program.Main(new[] { records, address }));
            service.IsBackground = true;
            service.Start();
            WaitForListener(port);

            ScreenSavingSoapClient client = new ScreenSavingSoapClient(new BasicHttpBinding(), new EndpointAddress(address));
            DateTime start = new DateTime(2024, 5, 3, 10, 0, 0);
            string first = client.SaveData("pid", "ppw", "SN-1", "T100", "AA:BB:CC:DD:EE:FF", "windows", start, start.AddMinutes(90), 90);
            string second = client.SaveData("pid", "ppw", "SN-2", "T100", "AA:BB:CC:DD:EE:FF", "windows", start, start.AddMinutes(15), 15);
            client.Close();

            Assert.Equal("1", first);
            Assert.Equal("2", second);
            string[] lines = File.ReadAllLines(records);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("pid,ppw,SN-1,T100,AA:BB:CC:DD:EE:FF,windows,", lines[0]);
            Assert.EndsWith(",90", lines[0]);
            Assert.StartsWith("pid,ppw,SN-2,", lines[1]);
            Assert.EndsWith(",15", lines[1]);
        }

        static void WaitForListener(int port)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
