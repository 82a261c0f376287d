using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// Starts a program the same way for every tool: a splash screen on a thread of its own shows
    /// the tool name, version and the status texts of the main form while the main form
    /// initializes on the calling thread; then the splash closes and the main form runs.
    /// </summary>
    public static class SplashScreen
    {
        private static SplashScreenForm s_splashForm;
        private static Thread s_splashThread;

        /// <summary>
        /// Gets the splash screen while it shows (owner for dialogs during start-up), else null.
        /// </summary>
        public static Form SplashForm
        {
            get { return s_splashForm; }
        }

        /// <summary>
        /// Shows the splash screen, initializes mainForm and, when that succeeds, runs mainForm
        /// until it closes.
        /// </summary>
        /// <param name="toolName">Name shown on the splash screen.</param>
        /// <param name="assembly">Assembly whose version and copyright are shown.</param>
        /// <param name="mainForm">The main form; its InitializeForm runs while the splash shows.</param>
        /// <param name="minimumDisplayTime">Milliseconds the splash shows at least.</param>
        /// <param name="args">Command line of the program.</param>
        public static void RunSplashScreenApplication(string toolName, Assembly assembly, SplashScreenBaseMainForm mainForm, int minimumDisplayTime, string[] args)
        {
            Stopwatch displayTime = Stopwatch.StartNew();
            ShowSplashScreen(toolName, assembly);

            EventHandler<ProgressMessageEventArgs> showStatus = (sender, e) => s_splashForm.SetStatus(e.Message);
            mainForm.ProgressMessageEvent += showStatus;
            // On an exception the splash stays up as owner of the caller's message box; the caller
            // closes it with StopSplashScreenApplication.
            bool runMainForm = mainForm.InitializeForm();
            mainForm.ProgressMessageEvent -= showStatus;

            int remainingTime = minimumDisplayTime - (int)displayTime.ElapsedMilliseconds;
            if (runMainForm && remainingTime > 0)
            {
                Thread.Sleep(remainingTime);
            }
            StopSplashScreenApplication();

            if (runMainForm)
            {
                Application.Run(mainForm);
            }
        }

        /// <summary>
        /// Closes the splash screen, if it shows, and ends its thread.
        /// </summary>
        public static void StopSplashScreenApplication()
        {
            SplashScreenForm splashForm = s_splashForm;
            if (splashForm != null)
            {
                s_splashForm = null;
                splashForm.Invoke(new MethodInvoker(splashForm.Close));
                s_splashThread.Join();
                s_splashThread = null;
            }
        }

        /// <summary>
        /// Starts the splash thread and waits until the splash screen shows.
        /// </summary>
        private static void ShowSplashScreen(string toolName, Assembly assembly)
        {
            using (ManualResetEvent shown = new ManualResetEvent(false))
            {
                s_splashThread = new Thread(() =>
                {
                    s_splashForm = new SplashScreenForm(toolName, assembly);
                    s_splashForm.Shown += (sender, e) => shown.Set();
                    Application.Run(s_splashForm);
                });
                s_splashThread.Name = "SplashScreen";
                s_splashThread.IsBackground = true;
                s_splashThread.SetApartmentState(ApartmentState.STA);
                s_splashThread.Start();
                shown.WaitOne();
            }
        }

        /// <summary>
        /// The splash window: tool name, version, copyright and the current status text.
        /// </summary>
        private sealed class SplashScreenForm : Form
        {
            private readonly Label m_status = new Label();

            public SplashScreenForm(string toolName, Assembly assembly)
            {
                AssemblyName name = assembly.GetName();
                object[] copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

                this.FormBorderStyle = FormBorderStyle.None;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.ShowInTaskbar = false;
                this.TopMost = true;
                this.BackColor = Color.FromArgb(0, 59, 106);
                this.ForeColor = Color.White;
                this.ClientSize = new Size(420, 200);
                this.Text = toolName;

                Label title = new Label();
                title.Text = toolName;
                title.Font = new Font(this.Font.FontFamily, 18f, FontStyle.Bold);
                title.SetBounds(20, 30, 380, 40);

                Label version = new Label();
                version.Text = "Version " + name.Version + (copyright.Length > 0 ? Environment.NewLine + ((AssemblyCopyrightAttribute)copyright[0]).Copyright : string.Empty);
                version.SetBounds(20, 80, 380, 40);

                m_status.SetBounds(20, 160, 380, 20);

                this.Controls.Add(title);
                this.Controls.Add(version);
                this.Controls.Add(m_status);
            }

            /// <summary>
            /// Shows a status text; may be called from any thread.
            /// </summary>
            public void SetStatus(string text)
            {
                this.BeginInvoke(new MethodInvoker(() => m_status.Text = text));
            }
        }
    }
}
