/*
 * Process-wide logging state: mode constants plus static fields for a log callback, an init flag,
 * a lock object, an open file stream and writer, and module and path names.
 */
using System;
using System.IO;

namespace WaveSim
{
    public class LogMode
    {
        public const int MODE_FILE = 0;
        /// <summary>
        /// Same value as MODE_FILE, so comparisons cannot tell the two apart.
        /// </summary>
        public const int MODE_DEFAULT = 0;
        public const int MODE_CONSOLE = 1;
    };

    static class GlobalVariable
    {
        public static Action<int, String, int, String, String> gInnerLogFunc = null;
        public static int gMode = LogMode.MODE_DEFAULT;

        public static bool gInit = false;
        public static int gFlag = 0;

        public static object gLogLock = new object();
        public static FileStream gLogStream = null;
        public static StreamWriter gLogWriter = null;

        public static String gModuleName = String.Empty;
        public static String gLogDir = String.Empty;
        public static String gLogFilePath = String.Empty;
    }
}
