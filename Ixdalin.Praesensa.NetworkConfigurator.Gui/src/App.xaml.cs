/*
 * Starts the WPF application. It sends console output to a log file if the shared log folder
 * already exists. It refuses to run when no IPv4 adapter is found, or when several are found and
 * one has a DNS suffix containing the domain constant. Otherwise it builds the main window from
 * parsed command-line options or from defaults. Saved window geometry is read from a per-user JSON
 * file shaped like ApplicationData before the window is first shown, and written back on exit. The
 * log writer opened at startup stays open for the whole run and is disposed in the Exit handler.
 */
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Ixdalin.Praesensa.NetworkConfigurator.Library;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    /// <summary>
    /// Window geometry kept between runs. WindowState holds the numeric value of the WPF
    /// WindowState enum so it can be cast back when loaded.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal class ApplicationData
    {
        public double Height { get; set; }
        public double Width { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public int WindowState { get; set; }
    }

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// string.Format fills this with the common application data folder and the short name, so
        /// the log folder sits two levels below that system folder.
        /// </summary>
        private const string DEFAULT_LOGGING_PATH = @"{0}\{1}\PRAESENSA Network Configurator";
        private const string IXDALIN_SHORT_NAME = "Ixdalin";
        private const string IXDALIN_DOMAIN = "ixdalin.omneo";
        private const string LOG_FILENAME = "NetworkConfigurator.log";
        private const string APPDATA_FOLDER = @"Ixdalin\NetworkConfigurator";
        private const string APPDATA_FILENAME = "NetworkConfigurator.json";

        private CommandLineOptions _options;
        /// <summary>
        /// Owns the log file. Console output and error both point at it, so it stays open until
        /// Application_Exit disposes it.
        /// </summary>
        private StreamWriter _streamWriter;
        private MainWindow _mainWindow;


        void Application_Startup(object sender, StartupEventArgs args)
        {
            // Create logging directory and file.
            string loggingPath = string.Format(DEFAULT_LOGGING_PATH, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), IXDALIN_SHORT_NAME);
            string logPath = Path.Combine(loggingPath, LOG_FILENAME);

            // The folder is never created here. File logging only happens when it already exists;
            // otherwise console output goes wherever it went before.
            if (Directory.Exists(loggingPath))
            {
                try
                {
                    // This StreamWriter constructor overwrites any earlier log, so each run starts
                    // a fresh file. AutoFlush writes every line through to disk as it is logged.
                    _streamWriter = new StreamWriter(logPath);
                    _streamWriter.AutoFlush = true;
                    System.Console.SetOut(_streamWriter);
                    System.Console.SetError(_streamWriter);
                }
                catch (System.Exception ex)
                {
                    // The redirection did not happen, so this message goes to the original console
                    // output.
                    System.Console.WriteLine("Not able to create log file, reason:{0}", ex.Message);
                }
            }

            System.Console.WriteLine("{0} PRAESENSA Network Configurator version {1} ", System.DateTime.Now.ToString("HH:mm:ss.fff"),
                                Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // The number of IPv4 adapters, keyed by interface index, decides whether startup may
            // continue.
            var dictionary = NetworkInterfaces.GetNetworkIP4Interfaces();
            if (dictionary.Count == 0)
            {
                MessageBox.Show((string)Current.FindResource("no_network_adapters_found"),
                                (string)Current.FindResource("mainwindow_txt_title"));
                // Shutdown only requests the end of the application, so the return is what stops
                // the rest of startup from running.
                Shutdown();
                return;
            }
            else
            if (dictionary.Count > 1)
            {
                // With exactly one adapter this check is skipped. With two or more, the first one
                // whose DNS suffix contains the domain constant stops startup.
                foreach (var networkInfo in dictionary)
                {
                    if (networkInfo.Value.DnsSuffix.Contains(IXDALIN_DOMAIN))
                    {
                        MessageBox.Show((string)Current.FindResource("many_network_adapters_found_and_ixdalin_domain"),
                                        (string)Current.FindResource("mainwindow_txt_title"));
                        Shutdown();
                        return;
                    }
                }
            }

            try
            {
                // With no arguments, Parse is not called, the parameterless MainWindow is used,
                // and its constructor starts no scan.
                if (args.Args.Length > 0)
                {
                    _options = CommandLineOptions.Parse(args.Args);
                    // OptionsOk is static and set by Parse, so it is read from the class rather
                    // than from the returned instance.
                    if (CommandLineOptions.OptionsOk)
                    {
                        _mainWindow = new MainWindow(_options.SecurityOption, _options.NetworkAdapter,
                                                     _options.PskIdentity, _options.Passphrase);
                    }
                    else
                    {
                        // Joins the usage lines with newlines for the message box. The caption
                        // shows only the first argument, not necessarily the one that was
                        // rejected.
                        var usageLine = "";
                        foreach (var usage in _options.Usage)
                        {
                            usageLine += usage;
                            usageLine += "\n";
                        }
                        MessageBox.Show(String.Format("{0}", usageLine),
                                        String.Format("Incorrect parameters given: {0}", args.Args[0]));
                        Shutdown();
                        return;
                    }
                }
                else
                {
                    _mainWindow = new MainWindow();
                }

                // Geometry is applied before Show, so the window first appears at the saved
                // position and size.
                ReadUserDataJsonFile(_mainWindow);
                _mainWindow.Show();

            }
            catch (global::System.Exception ex)
            {
                // If construction fails no window is shown, so the application is shut down here.
                MessageBox.Show(string.Format((string)Current.FindResource("failed_to_start"), ex.Message),
                                 (string)Current.FindResource("mainwindow_txt_title"));
                Shutdown();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs args)
        {
            // _mainWindow is null when startup ended before a window was built, and then no
            // geometry is saved.
            if (_mainWindow != null)
            {
                CreateUserDataJsonFile(_mainWindow);
            }

            if (_streamWriter != null)
            {
                // Disposing flushes and closes the log file that console output was redirected to.
                _streamWriter.Dispose();
                _streamWriter = null;
            }
        }

        /// <summary>
        /// Writes the window's current size, position and state as indented JSON, creating the
        /// per-user folder if needed. File.CreateText replaces any earlier file.
        /// </summary>
        private static void CreateUserDataJsonFile(MainWindow wnd)
        {
            string folderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APPDATA_FOLDER);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            string filePath = System.IO.Path.Combine(folderPath, APPDATA_FILENAME);

            var data = new ApplicationData();
            data.Height = wnd.Height;
            data.Width = wnd.Width;
            data.Top = wnd.Top;
            data.Left = wnd.Left;
            data.WindowState = (int)wnd.WindowState;
            using (StreamWriter file = System.IO.File.CreateText(filePath))
            {
                file.AutoFlush = true;
                JsonSerializer serializer = new JsonSerializer();
                serializer.Formatting = Formatting.Indented;
                serializer.Serialize(file, data);
            }
        }

        /// <summary>
        /// Restores the geometry written by CreateUserDataJsonFile. With no file, the window keeps
        /// its XAML defaults.
        /// </summary>
        private static void ReadUserDataJsonFile(MainWindow wnd)
        {
            var appData = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APPDATA_FOLDER), APPDATA_FILENAME);

            if (System.IO.File.Exists(appData))
            {
                try
                {
                    var data = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationData>(System.IO.File.ReadAllText(appData));

                    // A manual startup location is needed for WPF to honour Top and Left instead
                    // of placing the window itself.
                    wnd.WindowStartupLocation = WindowStartupLocation.Manual;
                    wnd.Height = data.Height;
                    wnd.Width = data.Width;
                    wnd.Top = data.Top;
                    wnd.Left = data.Left;
                    wnd.WindowState = (WindowState)data.WindowState;
                }
                catch (global::System.Exception ex)
                {
                    // Any read, parse or assignment failure lands here, including a file whose
                    // JSON yields null, which throws on data.Height. The file is then deleted, so
                    // the next exit writes a fresh one.
                    System.Console.WriteLine("Not able to read application json file, reason:{0}", ex.Message);
                    // file corrupted, delete it
                    System.IO.File.Delete(appData);
                }
            }
        }
    }
}
