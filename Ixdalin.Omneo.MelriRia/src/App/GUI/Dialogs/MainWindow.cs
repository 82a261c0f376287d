namespace Ixdalin.Omneo.MelriRia.App.GUI.Dialogs
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Class that represents the main window
    /// </summary>
    public partial class MainWindow : Ixdalin.Omneo.Gui.SplashScreenBaseMainForm
    {
        /// <summary>
        /// The number of initialzation steps.  This is used when splash screen messages are sent.  The array
        /// of status texts needs to have this length.
        /// </summary>
        private const uint NUMBER_OF_INITIALZATION_STEPS = 4;
        /// <summary>
        /// Created only when this instance holds the mutex; stays null otherwise, so code that runs
        /// after the constructor must not assume it exists.
        /// </summary>
        private Ixdalin.Omneo.Gui.AboutBox m_aboutBox;
        private Ixdalin.Omneo.Gui.LoggingWindow m_loggingWindow;
        private bool m_exclusive;
        /// <summary>
        /// Initialization steps are allowed to send out the value as often as they like, but
        /// the progression bar in the splash screen only has the value of INITIALIZATION_STEPS steps.
        /// Therefore we need to know at what number of steps currently is so we can send out the value
        /// for the splash screen.
        /// This value starts out with 1 because that will be represented by the first status text and our splash screen's progression bar.
        /// </summary>
        private uint m_currentInitializationStep = 1;

        /// <summary>
        /// Named after the tool so all copies share one system-wide mutex; it stays owned for the
        /// life of the window to keep later copies out.
        /// </summary>
        private System.Threading.Mutex m_mutex;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class
        /// <para>Pre-Condition: None</para>
        /// <para>Post-Condition: New instance of the main window class is constructed</para>
        /// </summary>
        public MainWindow(string toolname, System.Reflection.Assembly assemblyInfo)
        {
            // Requests initial ownership; m_exclusive is true only if this call created the mutex,
            // which decides whether the window is built at all.
            m_mutex = new System.Threading.Mutex(true, toolname, out m_exclusive);
            if (m_exclusive)
            {
                this.InitializeWindow(toolname, assemblyInfo);
            }
            else
            {
                MessageBox.Show(Ixdalin.Omneo.MelriRia.Properties.Resources.AlreadyRunning, Ixdalin.Omneo.MelriRia.Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// Event used for sending loading and status messages
        /// </summary>
        public event EventHandler<Ixdalin.Omneo.Gui.ProgressMessageEventArgs> InitializationMessageEvent;
        public override event EventHandler<Ixdalin.Omneo.Gui.ProgressMessageEventArgs> ProgressMessageEvent;

        /// <summary>
        /// Returns false for a second copy after closing the form, so the caller can stop instead
        /// of showing an empty window.
        /// </summary>
        public override bool InitializeForm()
        {
            if (m_exclusive)
            {
                // Subscribed before the controller starts so every message it sends during its
                // start-up advances the splash counter.
                this.InitializationMessageEvent += this.MainWindow_InitializationMessageEvent;

                this.SendProgressMessage("Loading network information");

                // Runs before InitializeComponent, so the panels and routing control are built
                // only after the controller has loaded.
                ApplicationLayer.MainController.Instance.Initialize(this.InitializationMessageEvent);

                this.InitializeComponent();

                this.MouseWheel += panel1_MouseWheel;

                // The top panel exists only after InitializeComponent, so this subscription has to
                // follow it.
                this.ixdalinTopPanel1.LogoClicked += this.ixdalinTopPanel1_LogoClicked;
                this.leftPanel.LoggingWindow = this.m_loggingWindow;

                ApplicationLayer.MainController.Instance.LogMessage += this.OnLoggingMessage;
            }
            else
            {
                this.Close();
            }

            return m_exclusive;
        }

        /// <summary>
        /// Processes a command key by passing it on to the base class
        /// </summary>
        /// <param name="msg">A windows message</param>
        /// <param name="keyData">One or more key code values</param>
        /// <returns>The result of the base class processing</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Sends a message for the splash screen
        /// </summary>
        /// <param name="message">Message to send</param>
        private void SendProgressMessage(string message)
        {
            // With no splash listener the step counter does not advance, so steps are counted only
            // while someone is listening.
            if (this.ProgressMessageEvent != null)
            {
                // A null or blank message still sends an empty status and uses up a step.
                var status = string.Empty;
                if (!string.IsNullOrWhiteSpace(message))
                {
                    // this progression message is a numbered list in the format of [%d/%d]
                    status = string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Properties.Resources.SplashStatusText,
                        this.m_currentInitializationStep, NUMBER_OF_INITIALZATION_STEPS, message);
                }

                this.ProgressMessageEvent(this, new Ixdalin.Omneo.Gui.ProgressMessageEventArgs(status));
                // Advances on every send with no upper bound; for example, a fifth message would
                // read as step 5 of 4.
                this.m_currentInitializationStep++;
            }
        }

        /// <summary>
        /// Called when the form is closing
        /// </summary>
        /// <param name="sender">The object that sent this event</param>
        /// <param name="e">Event arguments</param>
        private void OnRoutingWindowFormClosing(object sender, FormClosingEventArgs e)
        {
            // This is done to make sure that no window that is already closed
            // appears in the front on closing of the application
            this.m_loggingWindow.Hide();
            this.Hide();
            // Releasing the mutex here lets a new copy start while this one is still closing;
            // nulling it keeps Dispose from releasing it twice.
            this.m_mutex.Dispose();
            this.m_mutex = null;

            if (this.m_routingControl != null)
            {
                this.m_routingControl.Cleanup();
            }

            // Shut down last, after the routing control has done its cleanup.
            ApplicationLayer.MainController.Instance.Dispose();
        }

        private void InitializeWindow(string toolname, System.Reflection.Assembly assemblyInfo)
        {
            // Constructing
            this.m_aboutBox = new Ixdalin.Omneo.Gui.AboutBox(toolname, assemblyInfo);
            this.m_loggingWindow = new Ixdalin.Omneo.Gui.LoggingWindow();
        }

        private void ixdalinTopPanel1_LogoClicked(object sender, EventArgs e)
        {
            this.m_aboutBox.ShowDialog();
        }

        private void OnLoggingMessage(object sender, Oca.HostInterface.Interfaces.LogMessageEventArgs e)
        {
            if (this.m_loggingWindow != null)
            {
                this.m_loggingWindow.LogMessage(e.Message);
            }
        }

        private void MainWindow_InitializationMessageEvent(object sender, Ixdalin.Omneo.Gui.ProgressMessageEventArgs e)
        {
            this.SendProgressMessage(e.Message);
        }

        private void panel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // A zero delta brings no scroll change, so it is not passed on.
            if (e.Delta != 0)
            {
                m_routingControl.OnScrollwheel(e.Delta);
            }
        }
    }
}
