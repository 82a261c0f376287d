/*
 * Sets the thread's UI culture from an optional first command-line argument, and the formatting
 * culture as well when that argument is longer than two characters, then runs the message loop on
 * the shared main window. If the culture name is rejected, a message box says so and both cultures
 * go back to the values captured at start.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    /// <summary>
    /// MainEntry point for logging client application.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // Both cultures are saved before any change so that either catch block can restore
            // them.
            CultureInfo orgUICulture = Thread.CurrentThread.CurrentUICulture;
            CultureInfo orgCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                if (Args.Length > 0)
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(Args[0]);

                    // "de" changes only the UI language; "de-DE" also changes number and date
                    // formatting.
                    if (Args[0].Length > 2)
                    {
                        // only if culture if more culture specific than just a language
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(Args[0]);
                    }
                }
            }
            catch(ArgumentException e)
            {
                MessageBox.Show(e.Message + "  Using the default Culture.", "Logging Application Client");
                Thread.CurrentThread.CurrentUICulture = orgUICulture;
                Thread.CurrentThread.CurrentCulture = orgCulture;
            }
            catch(NotSupportedException e)
            {
                MessageBox.Show(e.Message + "  Using the default Culture.", "Logging Application Client");
                Thread.CurrentThread.CurrentUICulture = orgUICulture;
                Thread.CurrentThread.CurrentCulture = orgCulture;
            }

            // This must run before any window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            Application.DoEvents();

            // Blocks until the main window closes.
            Application.Run(MainWindow.getInstance());
        }
    }
}
