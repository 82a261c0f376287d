/*
 * Starts the tool as a single instance by holding a named mutex, then builds the main form with a
 * nested factory and hands the form to the splash-screen runner. The main form gets its network
 * interface choice, controller, device and message display from that factory, and the factory's
 * dialogs are owned by the splash form. ShowMessageBox moves onto the owner's UI thread when it
 * must and blocks the caller until the box is closed.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI;
using Ixdalin.Dalrenex.Arni.Properties;
using Ixdalin.Omneo.Gui;
using System.Net.NetworkInformation;
using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.Arni.Controller;

namespace Ixdalin.Dalrenex.Arni
{
    /// <summary>
    /// Application Entry Point, provides control when application launched on a tools computer.
    /// </summary> 
    internal static class Program
    { 
        ///<summary> 
        /// The main entry point for the application. 
        ///</summary> 
        [STAThread] 
		private static void Main(string[] args)
        {
            // Determine if the tool is already running.     
            Boolean isCreated;
            // The mutex is requested as owned, and isCreated is true only when no other process
            // already has a mutex with this name, so a second launch shows the warning instead.
            // The using block holds the mutex for the whole run.
            using (new Mutex(true, Resources.ToolName, out isCreated))
            {
                if (isCreated)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // Only the first argument reaches the main form, and it becomes an empty
                    // string when args is null or empty. The splash runner still receives the full
                    // array.
                    string argument = args != null && args.Length > 0 ? args[0] : string.Empty;

                    using (MainForm mainForm = new MainForm(new ArniControllerFactory(), Assembly.GetExecutingAssembly(), argument))
                    {
                        // The form is disposed by the enclosing using once the splash runner
                        // returns.
                        SplashScreen.RunSplashScreenApplication(Resources.ToolName, Assembly.GetExecutingAssembly(), mainForm, 0, args);
                    }
                }
                else
                {
                    // If the assembly can't access mutex then there's another instance already running
                    MessageBox.Show(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.AlreadyRunning, Resources.ToolName), Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private class ArniControllerFactory : IArniControllerFactory
        {
            public ArniControllerFactory()
            {
            }

            public int GetNetworkInterfaceIndex(out String selectedIndexName, out String dnsSuffix, out UnicastIPAddressInformationCollection unicastAddresses)
            {
                // The out values start empty or null, and the selected index starts at 0, so the
                // selector fills them by ref.
                selectedIndexName = String.Empty;
                dnsSuffix = String.Empty;
                unicastAddresses = null;

                int selectedIndex = 0;
                Boolean unusedAllNetworkAdapterCheckBox = false;

                NICSelector.SelectNIC(SplashScreen.SplashForm, Resources.AdapterInterfaceWindowTitle, null, true, true, ref selectedIndex,
                    ref selectedIndexName, ref dnsSuffix, ref unusedAllNetworkAdapterCheckBox, ref unicastAddresses);

                return (selectedIndex);
            }

            public IArniController CreateArniController(OcaONo networkONo)
            {
                return new ArniController(networkONo);
            }

            public IArniDevice CreateArniDevice()
            {
                return new ArniDeviceBase();
            }

            public void ShowMessage(String text, MessageBoxIcon icon)
            {
                // Messages from the factory are parented to the splash form.
                Program.ArniControllerFactory.ShowMessageBox(SplashScreen.SplashForm, text, icon);
            }

            /// <summary>
            /// Show a message in a modal window and do not continue until message box is closed
            /// </summary>
            /// <param name="owner">Owning form</param>
            /// <param name="text">Message</param>
            /// <param name="icon">Icon for message</param>
            internal static void ShowMessageBox(Form owner, String text, MessageBoxIcon icon)
            {
                AutoResetEvent semaphore = new AutoResetEvent(false);

                // Off the owner's thread, the recursive call runs on the UI thread, where
                // InvokeRequired is false. It uses its own event and shows the box, and the lambda
                // then sets this call's event.
                if (owner != null && owner.InvokeRequired)
                {
                    owner.BeginInvoke(new MethodInvoker(() =>
                         {
                             ShowMessageBox(owner, text, icon);
                             semaphore.Set();
                         }));
                }
                else
                {
                    MessageBox.Show(owner, text, Resources.ToolName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, 0);
                    semaphore.Set();
                }

                // Blocks until the box is dismissed. On the direct path the event is already set,
                // so this returns at once.
                semaphore.WaitOne();
            }
        }
    }
}
