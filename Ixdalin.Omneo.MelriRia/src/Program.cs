/*
 * Starts the application: sets Windows Forms rendering defaults, builds the main window, then
 * passes it with the command-line arguments to the shared splash-screen runner.
 */
using System;
using System.Windows.Forms;

namespace Ixdalin.Omneo.MelriRia
{
    using Ixdalin.Omneo.MelriRia.App.GUI.Dialogs;
    using Ixdalin.Omneo.MelriRia.Properties;
    using System.Reflection;

    /// <summary>
    /// Program entry class
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it stays ahead of the MainWindow
            // constructor.
            Application.SetCompatibleTextRenderingDefault(false);

            // The constructor claims a mutex named after the tool; if another instance holds it,
            // this one only shows a message. Disposing the window also releases that mutex.
            using (MainWindow mainWindow = new MainWindow(Resources.ToolName, Assembly.GetExecutingAssembly()))
            {
                Gui.SplashScreen.RunSplashScreenApplication(Resources.ToolName, Assembly.GetExecutingAssembly(), mainWindow, 2000, args);
            }
        }
    }
}
