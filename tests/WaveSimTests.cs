/*
 * Tests WaveSim's log.xml handling in XMLControler, the Registry_Control setters, getters and
 * fallback values, ReadSrc's subtitle lookup, LogWriter's routing of entries, and the SOAP upload
 * client against the ScreenSavingService program run on a thread in this process. The registry,
 * GlobalVariable's statics and ReadSrc's data belong to the whole process, so constructors and
 * Dispose reset them, and the assembly attribute in TestFiles runs the tests one at a time. Log
 * files are built by TestFiles.WriteLog in a new temp folder per test instance.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Microsoft.Win32;
using Tests;
using WaveSim.Data;
using WaveSim.MisWebService;
using Xunit;

namespace WaveSim.Tests
{
    public class LogXmlTests
    {
        readonly string folder = TestFiles.NewFolder();

        [Fact]
        public void LoadLogModelReadsTheModel()
        {
            // LoadLogModel gives back the model value that WriteLog put into the file.
            Assert.Equal("T100", XMLControler.LoadLogModel(TestFiles.WriteLog(folder, "T100")));
        }

        [Fact]
        public void UpdateNoRunDaysStartsTheNextDayUnpadded()
        {
            // Two dated slots, the first at a month end, so the new day is 2024/2/1, written
            // unpadded.
            string log = TestFiles.WriteLog(folder, "m", "2024/1/31", "2024/1/30");

            // Slots move down one: the old day_1 keeps time 10 in day_2, the old day_2 keeps
            // upload "true" in day_3, and day_4 stays "null".
            XMLControler.updateNoRunDaysLogXML(log);

            Assert.Equal("2024/2/1", TestFiles.Read(log, "//day_1/date"));
            Assert.Equal("0", TestFiles.Read(log, "//day_1/time"));
            Assert.Equal("false", TestFiles.Read(log, "//day_1/upload"));
            Assert.Equal("2024/1/31", TestFiles.Read(log, "//day_2/date"));
            Assert.Equal("10", TestFiles.Read(log, "//day_2/time"));
            Assert.Equal("2024/1/30", TestFiles.Read(log, "//day_3/date"));
            Assert.Equal("true", TestFiles.Read(log, "//day_3/upload"));
            Assert.Equal("null", TestFiles.Read(log, "//day_4/date"));
        }

        [Fact]
        public void UpdateLogXmlAndForTestStartToday()
        {
            string log = TestFiles.WriteLog(folder, "m", "2024/1/31");

            // In WaveSim, updateLogXML puts today into day_1, where DemoApp_ScreenSaver's version
            // uses the day after the old day_1.
            XMLControler.updateLogXML(log);
            Assert.Equal(TestFiles.Today(), TestFiles.Read(log, "//day_1/date"));
            Assert.Equal("2024/1/31", TestFiles.Read(log, "//day_2/date"));

            // A second shift puts today into day_1 again with time 0; the today from the call
            // above moves to day_2, and 2024/1/31 reaches day_3 still holding time 10.
            XMLControler.updateLogXML_ForTest(log);
            Assert.Equal(TestFiles.Today(), TestFiles.Read(log, "//day_1/date"));
            Assert.Equal("0", TestFiles.Read(log, "//day_1/time"));
            Assert.Equal(TestFiles.Today(), TestFiles.Read(log, "//day_2/date"));
            Assert.Equal("2024/1/31", TestFiles.Read(log, "//day_3/date"));
            Assert.Equal("10", TestFiles.Read(log, "//day_3/time"));
        }

        [Fact]
        public void WriteXmlChangesTheFirstMatchAndReadXmlReadsIt()
        {
            TestFiles.CheckWriteAndReadXml(folder, XMLControler.writeXML, XMLControler.readXML);
        }

        [Fact]
        public void XmlToCsvTakesTheModelFromTheFileAndSkipsUndatedSlots()
        {
            // The second slot has an empty date and the third "null"; WriteLog still gives the
            // empty one time 20, yet both are left out, and slot 4 keeps time 40.
            string log = TestFiles.WriteLog(folder, "T400", "2024/3/1", "", "null", "2024/2/27");
            string csv = Path.Combine(folder, "log.csv");

            XMLControler.XMLtoCSV(log, csv);

            // Here the model column is T400 from the file, not from the registry, and the SN and
            // MAC come from XmlCreater.
            string device = XmlCreater.GetSNCode() + "," + XmlCreater.GetMacAddress() + ",T400,windows,";
            Assert.Equal(new[] { device + "2024/3/1,10", device + "2024/2/27,40" }, File.ReadAllLines(csv));
        }
    }

    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// The HKCU key that the upload, state and video setters write to, as
        /// DeleteVideoPathsRemovesStateCountAndNumberedPathsOnly shows by listing its values.
        /// </summary>
        const string ScreenSaverKey = @"SOFTWARE\BRIVERIA\ScreenSaver";

        public RegistryTests()
        {
            // Clearing first as well as in Dispose means a test starts with none of these keys or
            // values, even if an earlier run stopped before it could clean up.
            Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(ScreenSaverKey, false);
            DeleteValues(@"Control Panel\Desktop", "SCRNSAVE.EXE", "ScreenSaveTimeOut");
            DeleteValues(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoControlPanel");
            // Removes the CPU name so that get_cpu_id's "null" case can be asserted.
            Registry.LocalMachine.DeleteSubKeyTree(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", false);
        }

        [Fact]
        public void SettersAreReadBackByTheirGetters()
        {
            Assert.True(Registry_Control.set_SSName_registry(@"C:\Windows\wave.scr"));
            // The timeout and active setters store an int as a string value, which .NET Framework
            // converts and Mono's registry refuses; the getter reads the string.
            Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop").SetValue("ScreenSaveTimeOut", "600");
            // Each setter returns true when its write succeeded; the getters below then read the
            // values back.
            Assert.True(Registry_Control.set_enableUpload(1));
            Assert.True(Registry_Control.set_ScreenSaver_state(2));
            Assert.True(Registry_Control.set_ControlPanel(1));
            Assert.True(Registry_Control.set_scrVideoPath_registry("a.mp4"));
            // The overload with a number writes a numbered value (ScreenSaverVideoPath3 here) next
            // to the plain ScreenSaverVideoPath.
            Assert.True(Registry_Control.set_scrVideoPath_registry("3", "c.mp4"));
            Assert.True(Registry_Control.set_scrVideoNumber_registry("3"));

            Assert.Equal(@"C:\Windows\wave.scr", Registry_Control.get_SSName_registry());
            Assert.Equal("600", Registry_Control.get_reg_ScreenSaverTimeOut());
            Assert.Equal(1, Registry_Control.get_enableUpload());
            Assert.Equal(2, Registry_Control.get_ScreenSaver_state());
            // No getter is called for NoControlPanel, so the value is read directly; it must come
            // back as the int 1, not as the string "1".
            Assert.Equal(1, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer").GetValue("NoControlPanel"));
            Assert.Equal("a.mp4", Registry_Control.get_scrVideoPath_registry());
            Assert.Equal("c.mp4", Registry_Control.get_scrVideoPath_registry("3"));
            Assert.Equal("3", Registry_Control.get_scrVideoNumber_registry());
        }

        [Fact]
        public void GettersGiveTheirSentinelsWithoutKeyOrValue()
        {
            // With no key at all: state -1, enableUpload 0, and "null" for the video path and the
            // CPU name.
            Assert.Equal(-1, Registry_Control.get_ScreenSaver_state());
            Assert.Equal(0, Registry_Control.get_enableUpload());
            Assert.Equal("null", Registry_Control.get_scrVideoPath_registry());
            Assert.Equal("null", Registry_Control.get_cpu_id());

            // With empty keys the string getters give "54088" and the state getter gives
            // 0x0000D348, which is 54088 as an int; enableUpload stays 0.
            Registry.CurrentUser.CreateSubKey(ScreenSaverKey).Close();
            Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop").Close();
            Assert.Equal("54088", Registry_Control.get_SSName_registry());
            Assert.Equal(0x0000D348, Registry_Control.get_ScreenSaver_state());
            Assert.Equal(0, Registry_Control.get_enableUpload());
            Assert.Equal("54088", Registry_Control.get_scrVideoNumber_registry());
            Assert.Equal("54088", Registry_Control.get_reg_ScreenSaverTimeOut());

            // A value that is not a number makes get_enableUpload give int.MinValue instead of
            // throwing.
            Registry.CurrentUser.CreateSubKey(ScreenSaverKey).SetValue("enableUpload", "yes");
            Assert.Equal(int.MinValue, Registry_Control.get_enableUpload());

            Registry.LocalMachine.CreateSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0").SetValue("ProcessorNameString", "Test CPU");
            Assert.Equal("Test CPU", Registry_Control.get_cpu_id());
        }

        [Fact]
        public void DeleteVideoPathsRemovesStateCountAndNumberedPathsOnly()
        {
            Registry_Control.set_ScreenSaver_state(1);
            Registry_Control.set_enableUpload(1);
            Registry_Control.set_scrVideoPath_registry("a.mp4");
            Registry_Control.set_scrVideoPath_registry("1", "1.mp4");
            Registry_Control.set_scrVideoPath_registry("2", "2.mp4");
            Registry_Control.set_scrVideoPath_registry("3", "3.mp4");
            // The stored count is 2 while three numbered paths exist.
            Registry_Control.set_scrVideoNumber_registry("2");

            // Afterwards the state, the count and paths 1 and 2 are gone, while the plain path,
            // path 3 (above the count) and enableUpload remain.
            Registry_Control.delete_scrVideoPath_registry();

            RegistryKey key = Registry.CurrentUser.OpenSubKey(ScreenSaverKey);
            Assert.Equal(new[] { "ScreenSaverVideoPath", "ScreenSaverVideoPath3", "enableUpload" }, SortedNames(key));
        }

        static void DeleteValues(string path, params string[] names)
        {
            // OpenSubKey gives null for a missing key, so ?. skips it, and DeleteValue with false
            // does not throw for a missing value.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
            {
                foreach (string name in names)
                {
                    key?.DeleteValue(name, false);
                }
            }
        }

        static string[] SortedNames(RegistryKey key)
        {
            string[] names = key.GetValueNames();
            // An ordinal sort fixes the order: the uppercase 'S' (0x53) sorts before the lowercase
            // 'e' (0x65), so enableUpload comes last.
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }

    public class ReadSrcTests
    {
        [Fact]
        public void GivesTheSubtitleAtATimeAndReloads()
        {
            string folder = TestFiles.NewFolder();
            string first = Path.Combine(folder, "first.srt");
            // Blocks run from 1 s to 2 s and from 3 s to 4.5 s; the second has two text lines.
            // Lines end in CRLF.
            File.WriteAllText(first, "1\r\n00:00:01,000 --> 00:00:02,000\r\nHello\r\n\r\n" +
                "2\r\n00:00:03,000 --> 00:00:04,500\r\nWave\r\nline two\r\n\r\n");
            string second = Path.Combine(folder, "second.srt");
            File.WriteAllText(second, "1\r\n00:01:00,000 --> 00:01:05,000\r\nNext\r\n\r\n");

            ReadSrc reader = new ReadSrc(first);

            // The text lines are joined with "\n" and end with an extra "\n"; the start is
            // inclusive and 1999 ms is still inside.
            Assert.Equal("Hello\n\n", reader.GetSubTitle(TimeSpan.FromSeconds(1)));
            Assert.Equal("Hello\n\n", reader.GetSubTitle(TimeSpan.FromMilliseconds(1999)));
            // At exactly 2 s the first block has ended and the next has not begun, so the result
            // is null.
            Assert.Null(reader.GetSubTitle(TimeSpan.FromSeconds(2)));
            Assert.Equal("Wave\nline two\n\n", reader.GetSubTitle(TimeSpan.FromSeconds(4)));

            // setFilePath loads the new file in place of the old one: 1 s no longer matches, and
            // 62 s falls in 1:00 to 1:05.
            reader.setFilePath(second);

            Assert.Equal(second, reader.getFilePath());
            Assert.Null(reader.GetSubTitle(TimeSpan.FromSeconds(1)));
            Assert.Equal("Next\n\n", reader.GetSubTitle(TimeSpan.FromSeconds(62)));

            string lineFeeds = Path.Combine(folder, "lf.srt");
            // An LF-only file whose last block has no blank line after it.
            File.WriteAllText(lineFeeds, "1\n00:00:01,000 --> 00:00:02,000\nHello\n\n" +
                "2\n00:00:03,000 --> 00:00:04,000\nLast\n");

            reader = new ReadSrc(lineFeeds);

            // A new reader replaces the blocks that the old one loaded, so the 62 s block from
            // second.srt is gone.
            Assert.Null(reader.GetSubTitle(TimeSpan.FromSeconds(62)));
            Assert.Equal("Hello\n\n", reader.GetSubTitle(TimeSpan.FromSeconds(1)));
            // A last block without a trailing blank line gives its text with a single "\n".
            Assert.Equal("Last\n", reader.GetSubTitle(TimeSpan.FromSeconds(3)));
        }
    }

    public class LogWriterTests : IDisposable
    {
        readonly string folder = TestFiles.NewFolder();

        public LogWriterTests()
        {
            // gInit false makes the next write open a new file, and gLogDir points it at this
            // folder rather than at Window1.LogPath.
            GlobalVariable.gInit = false;
            GlobalVariable.gLogDir = folder;
        }

        public void Dispose()
        {
            // Closes the append stream left by the first write, then puts every static the tests
            // change back to its default.
            if (GlobalVariable.gLogWriter != null)
            {
                GlobalVariable.gLogWriter.Close();
                GlobalVariable.gLogWriter = null;
            }
            GlobalVariable.gInit = false;
            GlobalVariable.gLogDir = String.Empty;
            GlobalVariable.gMode = LogMode.MODE_DEFAULT;
            GlobalVariable.gInnerLogFunc = null;
        }

        [Fact]
        public void WritesOneLineAnEntryToTheModuleLogFile()
        {
            // The first write initializes file logging: the module name comes from the type
            // argument, so the file is folder\ConfigHelper.log.
            LogWriter<ConfigHelper>.log_error("Root element is missing.", -1, "read_srt_setting");
            LogWriter<ConfigHelper>.log_info("Read FontSize failed", "read_srt_setting");

            Assert.Equal(Path.Combine(folder, "ConfigHelper.log"), GlobalVariable.gLogFilePath);
            Assert.Equal("ConfigHelper", GlobalVariable.gModuleName);
            string[] lines = File.ReadAllLines(GlobalVariable.gLogFilePath);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" ERROR read_srt_setting: Root element is missing. (code -1)", lines[0]);
            Assert.EndsWith(" INFO read_srt_setting: Read FontSize failed", lines[1]);
            // The first 23 characters are the timestamp (10 for the date, 1 space, 12 for the
            // time); ParseExact throws, and so fails the test, if they do not match the format.
            DateTime.ParseExact(lines[0].Substring(0, 23), "yyyy/MM/dd HH:mm:ss.fff", null);
        }

        [Fact]
        public void HandsEntriesToTheHookedFunctionElseToTheConsole()
        {
            string handed = null;
            // The hook receives level 1 for an error, along with the module name taken from the
            // type argument.
            GlobalVariable.gInnerLogFunc = (level, message, code, function, module) =>
                handed = level + "|" + message + "|" + code + "|" + function + "|" + module;
            GlobalVariable.gMode = LogMode.MODE_CONSOLE;
            StringWriter console = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(console);
            try
            {
                LogWriter<ConfigHelper>.log_error("bad", 7, "f");
                Assert.Equal("1|bad|7|f|ConfigHelper", handed);
                // The console stays empty, which shows that a set hook is used before the console
                // mode is checked.
                Assert.Equal("", console.ToString());

                // With no hook and MODE_CONSOLE, the formatted line goes to Console.Out.
                GlobalVariable.gInnerLogFunc = null;
                LogWriter<ConfigHelper>.log_info("fine", "g");
                Assert.EndsWith(" INFO g: fine" + Environment.NewLine, console.ToString());
            }
            finally
            {
                Console.SetOut(original);
            }
            // Neither route initializes file logging, so no log file is created in the folder.
            Assert.False(GlobalVariable.gInit);
            Assert.Empty(Directory.GetFiles(folder));
        }
    }

    public class UploadTests
    {
        [Fact]
        public void SaveDataSendsRecordsAndReturnsTheServiceAnswer()
        {
            string records = Path.Combine(TestFiles.NewFolder(), "records.csv");
            // Binding to port 0 lets the OS pick a free port, which is read back and released so
            // that the service can listen on it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port + "/";
            // Main loops forever, so it runs on a background thread that does not keep the test
            // process alive.
            Thread service = new Thread(() => ScreenSavingService.Program.Main(new[] { records, address }));
            service.IsBackground = true;
            service.Start();
            WaitForListener(port);

            ScreenSavingSoapClient client = new ScreenSavingSoapClient(new BasicHttpBinding(), new EndpointAddress(address));
            DateTime start = new DateTime(2024, 5, 3, 10, 0, 0);
            // The service appends one CSV line per call and answers with the number of lines in
            // the file, hence "1" then "2".
            string first = client.SaveData("pid", "ppw", "SN-1", "T100", "AA:BB:CC:DD:EE:FF", "windows", start, start.AddMinutes(90), 90);
            string second = client.SaveData("pid", "ppw", "SN-2", "T100", "AA:BB:CC:DD:EE:FF", "windows", start, start.AddMinutes(15), 15);
            client.Close();

            Assert.Equal("1", first);
            Assert.Equal("2", second);
            string[] lines = File.ReadAllLines(records);
            Assert.Equal(2, lines.Length);
            // Only the prefix and the RunTimeMins suffix are checked, since the two time fields
            // are written in whatever form the client serializes them.
            Assert.StartsWith("pid,ppw,SN-1,T100,AA:BB:CC:DD:EE:FF,windows,", lines[0]);
            Assert.EndsWith(",90", lines[0]);
            Assert.StartsWith("pid,ppw,SN-2,", lines[1]);
            Assert.EndsWith(",15", lines[1]);
        }

        static void WaitForListener(int port)
        {
            // Retries the connection 100 ms apart; the filter stops catching after 100 failures (i
            // from 0 to 99), so the next SocketException fails the test after about 10 s.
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
