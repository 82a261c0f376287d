/*
 * Turns the command line into a CommandLineOptions object and starts the GUI from it, or shows the
 * usage text when the command line cannot be used. A named system mutex lets only the first
 * instance start; a later instance shows a warning instead. The first instance loads the saved GUI
 * settings, builds the main window from those settings, an upload factory, the default PSK
 * identities and the parsed options, and hands it to the splash screen runner. The mutex stays
 * held inside its using block until that runner returns.
 */
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.FirmwareUploadTool.Helpers;
using Ixdalin.Omneo.FirmwareUploadTool.Properties;
using Ixdalin.Omneo.FirmwareUploadTool.UI;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;

using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.Omneo.FirmwareUploadTool
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A null result means the command line was invalid or the options file could not be
            // used, and leads to the usage text below.
            CommandLineOptions options = ParseCommandLineSettings(args);
            if (options != null)
            {
                bool createdNew;
                // The mutex is requested with initial ownership; createdNew is false when a mutex
                // of this name already exists, which marks a second instance.
                using (new Mutex(true, @"Firmware Upload Tool", out createdNew))
                {
                    if (createdNew)
                    {
                        try
                        {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            UserGuiSettingsAccess guiSetting = new UserGuiSettingsAccess(); // interface to load/store last gui settings of the Firmware Upload Tool from/to disk
                            guiSetting.Load(); // load last gui settings from disk

                            // The main window is disposed once the splash screen runner returns,
                            // after the using block ends.
                            using (var mainform = new Mainwindow(guiSetting, new FirmwareUploadFactory(), Resources.ToolName, Assembly.GetExecutingAssembly(),
                                            UserSettings.DEFAULT_PSK_ID_EXTERNAL, // Default PSK-Identity
                                            UserSettings.DEFAULT_PSK_ID_INTERNAL,
                                            options.AdvancedMode,
                                            options.PskIdentity,
                                            options.DeviceNames,
                                            options.ModelIds,
                                            options.InterfaceIndex
                                            ))
                            {
                                // The raw arguments are passed on as well as the window built from
                                // the parsed options.
                                SplashScreen.RunSplashScreenApplication(Resources.ToolName, Assembly.GetExecutingAssembly(), mainform, 0, args);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any startup exception is reported with its message and stack trace,
                            // using the splash form as owner, and the splash screen is then
                            // stopped so the process can end.
                            FirmwareUploadFactory.ShowMessageBox(SplashScreen.SplashForm, "Oops: " + ex.Message + ", " + ex.StackTrace, MessageBoxIcon.Warning);
                            SplashScreen.StopSplashScreenApplication();
                        }
                    }
                    else
                    {
                        // The warning text depends on whether a process named
                        // FirmwareUploadConsole is running.
                        if (Process.GetProcessesByName("FirmwareUploadConsole").Length > 0)
                        {
                            MessageBox.Show(Resources.AlreadyRunningConsole, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                        }
                        else
                        {
                            MessageBox.Show(Resources.AlreadyRunning, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(HELPTEXT, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// Method to parse all command line parameters
        /// </summary>
        /// <param name="args">Array with all commandline arguments</param>
        /// <returns>The parsed options, or null if the command line is invalid</returns>
        private static CommandLineOptions ParseCommandLineSettings(string[] args)
        {
            // These defaults apply to every option not given, so no arguments at all give advanced
            // mode off, an empty PSK identity, interface 0 and null device and model lists.
            string[] deviceNames = null;
            ulong[] modelIds = null;
            bool isAdvanced = false;
            string pskIdentity = string.Empty;
            string optionsFileName = null;
            int interfaceIndex = 0;

            CommandLineOptions result = null;

            // Success starts true, so a null or empty argument array counts as valid and yields
            // the defaults.
            bool success = true;
            if (args != null && args.Length > 0)
            {
                // For example "/d" alone (one argument) is rejected here, while "/d A,B" (two
                // arguments) goes on to the loop.
                if (args.Length % 2 == 0) // even => every option is followed by its value
                {
                    // The loop stops at the first failure; an option given twice keeps its last
                    // value.
                    for (int i = 0; success && i < args.Length; i += 2)
                    {
                        if (args[i].Equals("/d", StringComparison.OrdinalIgnoreCase) ||
                            args[i].Equals("/devices", StringComparison.OrdinalIgnoreCase))
                        {
                            // A quoted value such as "Dev1, Dev2" becomes ["Dev1","Dev2"]; a
                            // trailing comma leaves an empty last entry.
                            deviceNames = args[i + 1].Replace(" ", "").Split(',');// Remove white space/space and and split in list at character ','
                        }
                        else if (args[i].Equals("/m", StringComparison.OrdinalIgnoreCase) ||
                        args[i].Equals("/modelids", StringComparison.OrdinalIgnoreCase))
                        {
                            string[] modelIdsString = args[i + 1].Replace(" ", "").Split(',');// Remove white space/space and and split in list at character ','
                            if (modelIdsString != null && modelIdsString.Length > 0)
                            {
                                modelIds = new ulong[modelIdsString.Length];
                                // Each entry must parse as an unsigned number: "12, 34" gives
                                // [12,34], while "12,x" or an empty entry sets success false and
                                // the whole command line is rejected.
                                for (int j = 0; success && j < modelIdsString.Length; j++)
                                {
                                    ulong modelId;
                                    success = ulong.TryParse(modelIdsString[j], out modelId);
                                    if (success)
                                    {
                                        modelIds[j] = modelId;
                                    }
                                }
                            }
                        }
                        else if (args[i].Equals("/p", StringComparison.OrdinalIgnoreCase) ||
                        args[i].Equals("/pskidentity", StringComparison.OrdinalIgnoreCase))
                        {
                            // The value is taken as given, with no trimming or checks.
                            pskIdentity = args[i + 1];
                        }
                        else if (args[i].Equals("/o", StringComparison.OrdinalIgnoreCase) || args[i].Equals("/optionsfilename", StringComparison.OrdinalIgnoreCase))
                        {
                            optionsFileName = args[i + 1];
                        }
                        else if (args[i].Equals("/a", StringComparison.OrdinalIgnoreCase) ||
                        args[i].Equals("/advanced", StringComparison.OrdinalIgnoreCase))
                        {
                            // Only t, true, f and false, in any letter case, are accepted; any
                            // other value makes the command line invalid.
                            if (args[i + 1].Equals("t", StringComparison.OrdinalIgnoreCase) ||
                                args[i + 1].Equals("true", StringComparison.OrdinalIgnoreCase))
                            {
                                isAdvanced = true;
                            }
                            else if (args[i + 1].Equals("f", StringComparison.OrdinalIgnoreCase) ||
                                args[i + 1].Equals("false", StringComparison.OrdinalIgnoreCase))
                            {
                                isAdvanced = false;
                            }
                            else
                            {
                                success = false;
                            }
                        }
                        else if (args[i].Equals("/i", StringComparison.OrdinalIgnoreCase) ||
                        args[i].Equals("/interface", StringComparison.OrdinalIgnoreCase))
                        {
                            // A value that is not an integer sets success false and rejects the
                            // command line.
                            success = int.TryParse(args[i + 1], out interfaceIndex);
                        }
                        else
                        {
                            // Any unknown option invalidates the command line.
                            success = false;
                        }
                    }
                }
                else // error while parsing command line parameters
                {
                    success = false;
                }
            }
            if (success)
            {
                if (!string.IsNullOrEmpty(optionsFileName))
                {
                    // an options file may only be combined with options that don't conflict with it
                    if (!isAdvanced && deviceNames == null && modelIds == null)
                    {
                        // Load returns null for a missing or unreadable file, which leads to the
                        // usage text; /p and /i values given with /o are not applied in this
                        // branch, and a conflicting /a true, /d or /m leaves the result null as
                        // well.
                        result = CommandLineOptions.Load(optionsFileName);
                    }
                }
                else
                {
                    // Without an options file, the result is built directly from the parsed values
                    // or their defaults.
                    result = new CommandLineOptions();
                    result.AdvancedMode = isAdvanced;
                    result.DeviceNames = deviceNames;
                    result.ModelIds = modelIds;
                    result.PskIdentity = pskIdentity;
                    result.InterfaceIndex = interfaceIndex;
                }
            }

            return result;
        }

        /// <summary>
        /// The usage text includes the full path of the running executable and is built once, when
        /// the class is first initialized.
        /// </summary>
        private static string HELPTEXT = string.Format(CultureInfo.InvariantCulture, "Usage: {0} [/advanced true||false /devices DEVICENAME1,..,DEVICENAMEn /modelIds MODELID1,..,MODELIDn /pskIdentity IDENTITY] /interface INTERFACEID || /optionsFileName filename.xml", Process.GetCurrentProcess().MainModule.FileName);
    }
}
