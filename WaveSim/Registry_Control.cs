/*
 * Reads and writes per-user screensaver, desktop and Explorer policy values, plus a few machine
 * hardware descriptors. Each public static method opens its own registry key, does one GetValue,
 * SetValue or DeleteValue pass and closes the handle. No state is held between calls, so methods
 * cooperate only through shared value names: the count written by set_scrVideoNumber_registry is
 * what delete_scrVideoPath_registry parses to decide how many numbered path values to remove.
 * Getters report problems with sentinels rather than exceptions: a missing key gives "null", "", 0
 * or -1 depending on the method, and a missing value gives the fallback constant passed to
 * GetValue.
 */
using System;
using System.Windows;

namespace WaveSim
{
    /// <summary>
    /// Static helpers over the registry. Desktop and policy settings live under the current user's
    /// Control Panel and Policies keys, screensaver data under SOFTWARE\BRIVERIA\ScreenSaver, and
    /// hardware details are read from HKLM. Every setter opens the key writable, creates it if
    /// absent and returns true; exceptions from opening or writing are not caught.
    /// </summary>
    class Registry_Control
    {
        /// <summary>
        /// Writes the screensaver program entry in the current user's Desktop key as a plain
        /// string, the same value get_SSName_registry reads back.
        /// </summary>
        public static bool set_SSName_registry(String value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"Control Panel\Desktop";
            // Opening with writable=true is what lets SetValue succeed; the CreateSubKey fallback
            // also returns a writable handle, so either branch leaves rsKey ready for writing.
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }

            rsKey.SetValue("SCRNSAVE.EXE", value, Microsoft.Win32.RegistryValueKind.String);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// The int is written with RegistryValueKind.String, so SetValue stores its decimal text:
        /// 600 becomes "600", which is why the matching getter returns a String rather than an int.
        /// </summary>
        public static bool set_reg_ScreenSaverTimeOut(int value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"Control Panel\Desktop";
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }

            rsKey.SetValue("ScreenSaveTimeOut", value, Microsoft.Win32.RegistryValueKind.String);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// Returns the stored timeout text, or the fallback constant's decimal text when the value
        /// is absent. An empty string comes back only when the Desktop key cannot be opened.
        /// </summary>
        public static String get_reg_ScreenSaverTimeOut()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "";
            string rs_key = @"Control Panel\Desktop";
            // Opened read-only because nothing is written; any exception from OpenSubKey itself is
            // outside the try and reaches the caller.
            Microsoft.Win32.RegistryKey rsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return "";
            }

            try
            {
                ret = rsKey.GetValue("ScreenSaveTimeOut", defaultKeyValue).ToString();
            }
            catch
            {
            }
            // Close is reached even when GetValue throws, because the empty catch swallows the
            // failure and ret keeps its initial empty string.
            rsKey.Close();
            return ret;
        }

        /// <summary>
        /// Like the timeout, the flag goes in as text, so 1 is stored as "1".
        /// </summary>
        public static bool set_reg_ScreenSaverActive(int value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"Control Panel\Desktop";
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }

            rsKey.SetValue("ScreenSaveActive", value, Microsoft.Win32.RegistryValueKind.String);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// Stored as a DWORD, which is the type get_enableUpload's int cast expects to read back.
        /// </summary>
        public static bool set_enableUpload(int value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }
            rsKey.SetValue("enableUpload", value, Microsoft.Win32.RegistryValueKind.DWord);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// Has three outcomes. A missing key gives 0 and a missing value also gives 0 through the
        /// fallback. A value that exists but is not a boxed int makes the cast throw inside the
        /// swallowed try, so Int32.MinValue is returned.
        /// </summary>
        public static int get_enableUpload()
        {
            int defaultKeyValue = 0x0;
            int number = Int32.MinValue;
            string rs_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return 0;
            }
            try
            {
                number = (int)rsKey.GetValue("enableUpload", defaultKeyValue);
            }
            catch
            {
            }
            rsKey.Close();
            return number;
        }

        /// <summary>
        /// Written as a DWORD to the application's ScreenSaver key, where get_ScreenSaver_state
        /// casts it back to int.
        /// </summary>
        public static bool set_ScreenSaver_state(int value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }
            rsKey.SetValue("ScreenSaver", value, Microsoft.Win32.RegistryValueKind.DWord);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// Sets NoControlPanel under the current user's Explorer policies key as a DWORD; the value
        /// passed in is written unchanged, with no range check.
        /// </summary>
        public static bool set_ControlPanel(int value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string rs_key = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key, true);
            if (rsKey == null)
            {
                rsKey = key.CreateSubKey(rs_key);
            }
            rsKey.SetValue("NoControlPanel", value, Microsoft.Win32.RegistryValueKind.DWord);
            rsKey.Close();
            return true;
        }

        /// <summary>
        /// Callers can tell the cases apart. A missing key gives -1 and a missing value gives the
        /// fallback constant. A non-integer value gives Int32.MinValue, because the failed cast is
        /// swallowed and number keeps its initial value.
        /// </summary>
        public static int get_ScreenSaver_state()
        {
            int defaultKeyValue = 0x0000D348;
            int number = Int32.MinValue;
            string rs_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return -1;
            }
            try
            {
                number = (int)rsKey.GetValue("ScreenSaver", defaultKeyValue);
            }
            catch
            {
            }
            rsKey.Close();
            return number;
        }

        /// <summary>
        /// Reads the product name from the machine hive. The string "null" means the key could not
        /// be opened, and the fallback constant's text means the value was absent.
        /// </summary>
        public static String get_Product_state()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string rs_key = @"SYSTEM\HardwareConfig\Current";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            // Opened read-only, since nothing under the machine hive is written by this class.
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return "null";
            }
            try
            {
                ret = rsKey.GetValue("SystemProductName", defaultKeyValue).ToString();
            }
            catch
            {
            }
            rsKey.Close();
            return ret;
        }

        /// <summary>
        /// Returns 0 when the key is missing, or when the stored value is not a boxed int, because
        /// the cast fails and the catch leaves ret at 0. The fallback constant is returned only
        /// when the value is absent.
        /// </summary>
        public static int get_ram_size()
        {
            int defaultKeyValue = 0x0000D348;
            int ret = 0;
            string rs_key = @"HARDWARE\ResourceMap\System Resources\Physical Memory";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return 0;
            }
            try
            {
                ret = (int)rsKey.GetValue(".Translated", defaultKeyValue);
            }
            catch
            {
            }
            rsKey.Close();
            return ret;
        }

        /// <summary>
        /// Reads only the processor subkey named "0", so the result describes that single entry;
        /// "null" means the subkey could not be opened.
        /// </summary>
        public static String get_cpu_id()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string rs_key = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rsKey = key.OpenSubKey(rs_key);
            if (rsKey == null)
            {
                return "null";
            }
            try
            {
                ret = rsKey.GetValue("ProcessorNameString", defaultKeyValue).ToString();
            }
            catch
            {
            }
            rsKey.Close();
            return ret;
        }

        /// <summary>
        /// Writes the unnumbered ScreenSaverVideoPath value; delete_scrVideoPath_registry removes
        /// only the numbered ones, so this value survives a delete.
        /// </summary>
        public static bool set_scrVideoPath_registry(String value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string scrVideoPath_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey scrVideoPathKey = key.OpenSubKey(scrVideoPath_key, true);
            if (scrVideoPathKey == null)
            {
                scrVideoPathKey = key.CreateSubKey(scrVideoPath_key);
            }

            scrVideoPathKey.SetValue("ScreenSaverVideoPath", value, Microsoft.Win32.RegistryValueKind.String);
            scrVideoPathKey.Close();
            return true;
        }

        /// <summary>
        /// Appends number to the value name with no separator, so number "2" writes
        /// ScreenSaverVideoPath2, one of the names the delete loop walks.
        /// </summary>
        public static bool set_scrVideoPath_registry(String number, String value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string scrVideoPath_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey scrVideoPathKey = key.OpenSubKey(scrVideoPath_key, true);
            if (scrVideoPathKey == null)
            {
                scrVideoPathKey = key.CreateSubKey(scrVideoPath_key);
            }

            scrVideoPathKey.SetValue("ScreenSaverVideoPath"+number, value, Microsoft.Win32.RegistryValueKind.String);
            scrVideoPathKey.Close();
            return true;
        }

        /// <summary>
        /// Stored as text; delete_scrVideoPath_registry later runs it through int.Parse, so it must
        /// be decimal digits for a delete to get past the parse.
        /// </summary>
        public static bool set_scrVideoNumber_registry(String value)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            string scrVideoPath_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey scrVideoPathKey = key.OpenSubKey(scrVideoPath_key, true);
            if (scrVideoPathKey == null)
            {
                scrVideoPathKey = key.CreateSubKey(scrVideoPath_key);
            }

            scrVideoPathKey.SetValue("ScreenSaverVideoNumber", value, Microsoft.Win32.RegistryValueKind.String);
            scrVideoPathKey.Close();
            return true;
        }

        /// <summary>
        /// Mirrors set_SSName_registry. "null" means the Desktop key is missing, and the fallback
        /// constant's text means SCRNSAVE.EXE is not set.
        /// </summary>
        public static String get_SSName_registry()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string scrResult_key = @"Control Panel\Desktop";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey scrResultKey = key.OpenSubKey(scrResult_key);
            if (scrResultKey == null)
            {
                return "null";
            }
            try
            {
                ret = scrResultKey.GetValue("SCRNSAVE.EXE", defaultKeyValue).ToString();
            }
            catch
            {
            }
            scrResultKey.Close();
            return ret;
        }

        /// <summary>
        /// Reads the unnumbered path written by the one-argument setter, using the same "null" and
        /// fallback-text sentinels as the other string getters.
        /// </summary>
        public static String get_scrVideoPath_registry()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string scrVideoPath_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey scrVideoPathKey = key.OpenSubKey(scrVideoPath_key);
            if (scrVideoPathKey == null)
            {
                return "null";
            }
            try
            {
                ret = scrVideoPathKey.GetValue("ScreenSaverVideoPath", defaultKeyValue).ToString();
            }
            catch
            {
            }
            scrVideoPathKey.Close();
            return ret;
        }

        /// <summary>
        /// Returns the stored count text. The delete routine parses this result, so the "null"
        /// sentinel cannot reach it there, because that routine creates the key first.
        /// </summary>
        public static String get_scrVideoNumber_registry()
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string scrResult_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey scrResultKey = key.OpenSubKey(scrResult_key);
            if (scrResultKey == null)
            {
                return "null";
            }
            try
            {
                ret = scrResultKey.GetValue("ScreenSaverVideoNumber", defaultKeyValue).ToString();
            }
            catch
            {
            }
            scrResultKey.Close();
            return ret;
        }

        /// <summary>
        /// Builds the name the same way as the two-argument setter, e.g. "3" reads
        /// ScreenSaverVideoPath3.
        /// </summary>
        public static String get_scrVideoPath_registry(String number)
        {
            int defaultKeyValue = 0x0000D348;
            String ret = "null";
            string scrResult_key = @"SOFTWARE\BRIVERIA\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey scrResultKey = key.OpenSubKey(scrResult_key);
            if (scrResultKey == null)
            {
                return "null";
            }
            try
            {
                ret = scrResultKey.GetValue("ScreenSaverVideoPath" + number, defaultKeyValue).ToString();
            }
            catch
            { }
            scrResultKey.Close();
            return ret;
        }

        /// <summary>
        /// Clears the state flag, the count and the numbered video paths from the application key.
        /// It takes the count before removing anything, because the loop bound comes from the value
        /// that is about to be deleted.
        /// </summary>
        public static void delete_scrVideoPath_registry()
        {
            String path = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            // Created if absent so that a writable handle always exists; on a freshly created key
            // every DeleteValue below throws and is swallowed.
            Microsoft.Win32.RegistryKey scrResultKey = key.OpenSubKey(path, true);
            if (scrResultKey == null)
            {
                scrResultKey = key.CreateSubKey(path);
            }
            // Reads the count through a separate read-only handle. If no count is stored, the
            // fallback constant's text is parsed and the loop runs that many times. Non-numeric
            // text makes int.Parse throw FormatException before any value is deleted.
            int n = int.Parse(get_scrVideoNumber_registry());
            try
            {
                // Each DeleteValue has its own try, because it throws when the named value is
                // missing; a failure here must not stop the remaining deletions.
                scrResultKey.DeleteValue("ScreenSaver");
            }
            catch (Exception e) { }

            try
            {
                scrResultKey.DeleteValue("ScreenSaverVideoNumber");
            }
            catch (Exception e) { }

            // Deletes numbered paths from 1 to n, matching the 1-based naming: for n = 3 it
            // removes ScreenSaverVideoPath1, ScreenSaverVideoPath2 and ScreenSaverVideoPath3.
            for(int i=0; i< n; i++)
            {
                try
                {
                    scrResultKey.DeleteValue("ScreenSaverVideoPath" + (i+1));
                }
                catch (Exception e) { }
            }
            // Closed only after the loop, because every deletion goes through this one writable
            // handle.
            scrResultKey.Close();
        }
    }

}
