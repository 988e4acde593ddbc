using System;
using System.Windows;

namespace WaveSim
{
    /// <summary>
    /// Starts the program with Window1 as its main window.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.Run(new Window1());
        }
    }
}
