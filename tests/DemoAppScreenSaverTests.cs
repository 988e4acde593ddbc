/*
 * Tests DemoApp_ScreenSaver's AES string round trip, the language table that cls_lang picks from
 * the STRING_DC_MODE_UPDATE setting, and XMLControler's log.xml edits, registry product lookup and
 * CSV export. xUnit builds a new instance of each class for every test and calls Dispose after it,
 * so LanguageTests and LogXmlTests undo their process-wide changes (the settings singleton and an
 * HKLM key) there. Each LogXmlTests instance writes its log.xml into a fresh temp folder made by
 * TestFiles.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Tests;
using Xunit;

namespace DemoApp_ScreenSaver.Tests
{
    public class AesTests
    {
        [Fact]
        public void EncryptsToBase64AndDecryptsBack()
        {
            // The text mixes ASCII and CJK characters, so the round trip also covers non-ASCII
            // input; Convert.FromBase64String throws if the result is not Base64, which fails the
            // test.
            string encrypted = AES.create_encrypted_string("screen saver 螢幕");

            Assert.NotEqual("screen saver 螢幕", encrypted);
            Convert.FromBase64String(encrypted);
            Assert.Equal("screen saver 螢幕", AES.create_decrypted_string(encrypted));
            // Input that is not Base64 must surface a FormatException rather than give back some
            // string.
            Assert.Throws<FormatException>(() => AES.create_decrypted_string("not base64!"));
        }
    }

    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// Settings.Default is one synchronized instance for the whole process, so the language
        /// code is put back to its default empty value after each test.
        /// </summary>
        public void Dispose()
        {
            Properties.Settings.Default.STRING_DC_MODE_UPDATE = "";
        }

        [Fact]
        public void JapaneseSettingGivesJapaneseStrings()
        {
            // The code is set before cls_lang is built, because the asserts below depend on the
            // setting at construction.
            Properties.Settings.Default.STRING_DC_MODE_UPDATE = "0411";

            cls_lang lang = new cls_lang();

            Assert.Equal("オートウェイクアップ", lang.m_lan_str.STRING_AutoWakeUp);
            Assert.Equal("完了", lang.m_lan_str.STRING_BDone);
            // The font sizes come from the chosen language table along with the strings.
            Assert.Equal(46, lang.m_lan_str.FONT_SIZE_Title2);
            Assert.Equal(22, lang.m_lan_str.FONT_SIZE_SetPasswordString);
        }

        /// <summary>
        /// An unknown code and the empty value both have to yield the English strings and sizes.
        /// </summary>
        [Theory]
        [InlineData("zzzz")]
        [InlineData("")]
        public void UnknownOrEmptySettingFallsBackToEnglish(string setting)
        {
            Properties.Settings.Default.STRING_DC_MODE_UPDATE = setting;

            cls_lang lang = new cls_lang();

            Assert.Equal("Auto wake-up", lang.m_lan_str.STRING_AutoWakeUp);
            Assert.Equal("Password doesn't match", lang.m_lan_str.STRING_PasswordNotMatched);
            Assert.Equal(16, lang.m_lan_str.FONT_SIZE_SetControlPanelDecription);
        }
    }

    public class LogXmlTests : IDisposable
    {
        /// <summary>
        /// get_Product_state reads this HKLM key; Dispose removes it with throwOnMissingSubKey
        /// false, so a test that never created it passes too.
        /// </summary>
        const string ProductKey = @"SYSTEM\HardwareConfig\Current";
        readonly string folder = TestFiles.NewFolder();

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
        }

        [Fact]
        public void UpdateLogXmlShiftsSlotsAndStartsTheNextDay()
        {
            // Fills all 90 slots with unpadded dates counting back from 2024/3/1; WriteLog gives
            // slot i the time i*10, and only slot 1 has upload "false".
            string[] dates = new string[90];
            for (int i = 0; i < 90; i++)
            {
                dates[i] = new DateTime(2024, 3, 1).AddDays(-i).ToString("yyyy/M/d");
            }
            string log = TestFiles.WriteLog(folder, "m", dates);

            // Every slot moves down one: day_1 becomes the day after the old day_1 (2024/3/2) with
            // time 0 and upload false, the old day_1 keeps time 10 in day_2, and the old slot 89
            // (time 890) ends in day_90, so the old slot 90 drops off.
            XMLControler.updateLogXML(log);

            Assert.Equal(new DateTime(2024, 3, 2), DateTime.Parse(TestFiles.Read(log, "//day_1/date")));
            Assert.Equal("0", TestFiles.Read(log, "//day_1/time"));
            Assert.Equal("false", TestFiles.Read(log, "//day_1/upload"));
            Assert.Equal("2024/3/1", TestFiles.Read(log, "//day_2/date"));
            Assert.Equal("10", TestFiles.Read(log, "//day_2/time"));
            Assert.Equal("false", TestFiles.Read(log, "//day_2/upload"));
            Assert.Equal("2024/2/29", TestFiles.Read(log, "//day_3/date"));
            Assert.Equal("true", TestFiles.Read(log, "//day_3/upload"));
            Assert.Equal(dates[88], TestFiles.Read(log, "//day_90/date"));
            Assert.Equal("890", TestFiles.Read(log, "//day_90/time"));
        }

        [Fact]
        public void UpdateLogXmlForTestStartsToday()
        {
            // Unlike updateLogXML, the new day_1 is today, not the day after the old day_1; day_3
            // stays "null" because only one slot had a date.
            string log = TestFiles.WriteLog(folder, "m", "2024/3/1");

            XMLControler.updateLogXML_ForTest(log);

            Assert.Equal(TestFiles.Today(), TestFiles.Read(log, "//day_1/date"));
            Assert.Equal("0", TestFiles.Read(log, "//day_1/time"));
            Assert.Equal("2024/3/1", TestFiles.Read(log, "//day_2/date"));
            Assert.Equal("null", TestFiles.Read(log, "//day_3/date"));
        }

        [Fact]
        public void UpdateLogXmlDaysMovesEveryDatedSlot()
        {
            string log = TestFiles.WriteLog(folder, "m", "2024/3/1", "2024/2/28");

            // Each dated slot moves by -2 days: 2024/3/1 becomes 2024/2/28 and 2024/2/28 becomes
            // 2024/2/26; "null" slots stay as they are.
            XMLControler.updateLogXMLDays(log, -2);

            Assert.Equal(new DateTime(2024, 2, 28), DateTime.Parse(TestFiles.Read(log, "//day_1/date")));
            Assert.Equal(new DateTime(2024, 2, 26), DateTime.Parse(TestFiles.Read(log, "//day_2/date")));
            Assert.Equal("null", TestFiles.Read(log, "//day_3/date"));
        }

        [Fact]
        public void WriteXmlChangesTheFirstMatchAndReadXmlReadsIt()
        {
            TestFiles.CheckWriteAndReadXml(folder, XMLControler.writeXML, XMLControler.readXML);
        }

        [Fact]
        public void ProductStateReadsTheRegistry()
        {
            // No key gives "null", a key without SystemProductName gives "54088", and a set value
            // is given back as it stands.
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
            Assert.Equal("null", XMLControler.get_Product_state());

            RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey);
            Assert.Equal("54088", XMLControler.get_Product_state());

            key.SetValue("SystemProductName", "T100");
            key.Close();
            Assert.Equal("T100", XMLControler.get_Product_state());
        }

        [Fact]
        public void UpdateLogSnModelRefreshesModelAndSerial()
        {
            // The model in the file ("old") is replaced by the registry value, and sn by
            // GetSNCode, which must not be empty.
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("SystemProductName", "T200");
            string log = TestFiles.WriteLog(folder, "old", "2024/3/1");

            XMLControler.updateLogSN_Model(log);

            Assert.Equal("T200", TestFiles.Read(log, "//model/value"));
            Assert.Equal(XMLControler.GetSNCode(), TestFiles.Read(log, "//sn/value"));
            Assert.NotEqual("", XMLControler.GetSNCode());
        }

        [Fact]
        public void XmlToCsvWritesOneRowPerDatedSlot()
        {
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("SystemProductName", "T300");
            // Slot 2 is "null" and gets no row; slot 3 keeps its time of 30. The model in each row
            // is the registry's T300, not "fromfile" from the log.
            string log = TestFiles.WriteLog(folder, "fromfile", "2024/3/1", "null", "2024/2/28");
            string csv = Path.Combine(folder, "log.csv");

            XMLControler.XMLtoCSV(log, csv);

            string device = XMLControler.GetSNCode() + "," + XMLControler.GetMacAddress() + ",T300,windows,";
            Assert.Equal(new[] { device + "2024/3/1,10", device + "2024/2/28,30" }, File.ReadAllLines(csv));
        }
    }
}
