using System;
using System.IO;
using System.Windows;

namespace WaveSim
{
    /// <summary>
    /// The program's main window. It holds the folders that both parts write into; the window's
    /// content is not part of this source.
    /// </summary>
    public class Window1 : Window
    {
        public static string ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WaveSim";
        // /data/log
        public static string LogPath = ProgramDataPath + @"\data\log";

        /// <summary>
        /// Runs before the first use of LogPath, so the log folder exists before any file is saved
        /// into it.
        /// </summary>
        static Window1()
        {
            Directory.CreateDirectory(LogPath);
        }
    }
}
