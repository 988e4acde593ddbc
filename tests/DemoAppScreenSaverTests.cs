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
            string encrypted = AES.create_encrypted_string("screen saver 螢幕");

            Assert.NotEqual("screen saver 螢幕", encrypted);
            Convert.FromBase64String(encrypted);
            Assert.Equal("screen saver 螢幕", AES.create_decrypted_string(encrypted));
            Assert.Throws<FormatException>(() => AES.create_decrypted_string("not base64!"));
        }
    }

    public class LanguageTests : IDisposable
    {
        public void Dispose()
        {
            Properties.Settings.Default.STRING_DC_MODE_UPDATE = "";
        }

        [Fact]
        public void JapaneseSettingGivesJapaneseStrings()
        {
            Properties.Settings.Default.STRING_DC_MODE_UPDATE = "0411";

            cls_lang lang = new cls_lang();

            Assert.Equal("オートウェイクアップ", lang.m_lan_str.STRING_AutoWakeUp);
            Assert.Equal("完了", lang.m_lan_str.STRING_BDone);
            Assert.Equal(46, lang.m_lan_str.FONT_SIZE_Title2);
            Assert.Equal(22, lang.m_lan_str.FONT_SIZE_SetPasswordString);
        }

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
        const string ProductKey = @"SYSTEM\HardwareConfig\Current";
        readonly string folder = TestFiles.NewFolder();

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
        }

        [Fact]
        public void XmlToCsvWritesOneRowPerDatedSlot()
        {
            Registry.LocalMachine.CreateSubKey(ProductKey).SetValue("SystemProductName", "T300");
            string log = TestFiles.WriteLog(folder, "fromfile", "2024/3/1", "null", "2024/2/28");
            string csv = Path.Combine(folder, "log.csv");

            XMLControler.XMLtoCSV(log, csv);

            string device = XMLControler.GetSNCode() + "," + XMLControler.GetMacAddress() + ",T300,windows,";
            Assert.Equal(new[] { device + "2024/3/1,10", device + "2024/2/28,30" }, File.ReadAllLines(csv));
        }
    }
}
