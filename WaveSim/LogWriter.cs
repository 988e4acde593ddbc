using System;
using System.IO;

namespace WaveSim
{
    /// <summary>
    /// Writes log entries of module T as GlobalVariable sets: to gInnerLogFunc when it is set, as
    /// (level, message, code, function, module); else to the console in MODE_CONSOLE; else to
    /// gLogDir\T.log, one line an entry.
    /// </summary>
    static class LogWriter<T>
    {
        const int LEVEL_INFO = 0;
        const int LEVEL_ERROR = 1;

        public static void log_error(string message, int code, string function)
        {
            write(LEVEL_ERROR, message, code, function);
        }

        public static void log_info(string message, string function)
        {
            write(LEVEL_INFO, message, 0, function);
        }

        static void write(int level, string message, int code, string function)
        {
            lock (GlobalVariable.gLogLock)
            {
                if (GlobalVariable.gInnerLogFunc != null)
                {
                    GlobalVariable.gInnerLogFunc(level, message, code, function, typeof(T).Name);
                    return;
                }

                // Example: "2024/05/03 10:20:30.123 ERROR read_srt_setting: Root element is missing. (code -1)"
                string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " +
                    (level == LEVEL_ERROR ? "ERROR" : "INFO") + " " + function + ": " + message +
                    (level == LEVEL_ERROR ? " (code " + code + ")" : "");

                if (GlobalVariable.gMode == LogMode.MODE_CONSOLE)
                {
                    Console.WriteLine(line);
                    return;
                }

                if (!GlobalVariable.gInit)
                {
                    GlobalVariable.gModuleName = typeof(T).Name;
                    if (String.IsNullOrEmpty(GlobalVariable.gLogDir))
                    {
                        GlobalVariable.gLogDir = mainWindowLogPath();
                    }
                    GlobalVariable.gLogFilePath = Path.Combine(GlobalVariable.gLogDir, GlobalVariable.gModuleName + ".log");
                    GlobalVariable.gLogStream = new FileStream(GlobalVariable.gLogFilePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                    GlobalVariable.gLogWriter = new StreamWriter(GlobalVariable.gLogStream);
                    GlobalVariable.gLogWriter.AutoFlush = true;
                    GlobalVariable.gInit = true;
                }
                GlobalVariable.gLogWriter.WriteLine(line);
            }
        }

        /// <summary>
        /// Window1 is a WPF type: reading its LogPath in a method of its own keeps write free of it
        /// where WPF cannot load.
        /// </summary>
        static string mainWindowLogPath()
        {
            return Window1.LogPath;
        }
    }
}
