/*
 * Main form of the server, hidden by default, that shows logging status lines with a state icon
 * and offers options, database conversion, restart, exit and about. Closing the window only hides
 * it, unless Windows has sent a query-end-session message: WndProc records that message in a
 * static flag, and the Closing handler reads the flag. Ending the session also asks
 * ServerApplication to exit. Restart and exit each show a yes/no confirmation built from resource
 * strings before handing off to ServerApplication.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using OleDbSqlite;
using Microsoft.Win32;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	/// <summary>
	/// Summary description for LoggingApplicationMainWindow.
	/// </summary>
	public class MainWindow : System.Windows.Forms.Form
	{
		private const string EXIT_CONFIRMATION = "ExitConfirmation";
		private const string RESTART_CONFIRMATION = "RestartConfirmation";

		private CultureInfo m_currentCulture;
		private System.ComponentModel.Container components = null;
        #region enum-windows-messages
        /// <summary>
        /// Windows message sent when the user session is asked to end; here it is used only to mark
        /// that a close comes from shutdown.
        /// </summary>
        private static int WM_QUERYENDSESSION = 0x0011;
        /// <summary>
        /// Static, so once the message arrives it stays set for the rest of the process;
        /// MainWindow_Closing reads it to let the close go through.
        /// </summary>
        static bool systemShutdown = false;
        #endregion

		private MenuStrip menuStrip1;
		private ToolStripMenuItem menuFile;
		private ToolStripMenuItem menuOptions;
		private ToolStripMenuItem menuConvertDatabase;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuRestart;
		private ToolStripMenuItem menuExit;
		private ToolStripMenuItem menuHelp;
		private ToolStripMenuItem menuAbout;
		private Label serverStatusDescription;
		private TextBox loggingStatus;

#region QueryEndSession
        protected override void WndProc(ref Message m)
        {
            // Only flags the message; base.WndProc still handles it so Windows gets its normal
            // reply.
            if (m.Msg == WM_QUERYENDSESSION)
            {
                systemShutdown = true;
            }

            base.WndProc(ref m);
        }
#endregion

        public MainWindow()
        {
            InitializeComponent();

            this.Text = string.Format("{0}", Application.ProductName);

            // Support for closing & event handlers
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
            SystemEvents.SessionEnding += new SessionEndingEventHandler(this.MainWindow_SessionEnding);

            // Default to hiding the window.
            Visible = false;

            // Captured once at construction, so MainCulture keeps reporting this culture even if
            // the thread's UI culture changes later.
            m_currentCulture = Thread.CurrentThread.CurrentUICulture;
        }

		/// <summary>
		/// Replaces the whole text box content on each call and ends every entry with CRLF, so
		/// {"Running","3 systems"} becomes "Running\r\n3 systems\r\n". status must not be null,
		/// since its Length is read.
		/// </summary>
		public void SetLoggingStatus(object sender, string[] status, Icon windowIcon)
		{
			// The window icon is our best guess as to the state.
			this.WindowIcon = windowIcon;

			this.loggingStatus.Text = "";

			// append each status line
			for(int i = 0; i < status.Length; i++)
			{
				this.loggingStatus.Text += status[i];
				this.loggingStatus.Text += "\r\n";
			}

			// prevent scroll bar setting to end
			this.loggingStatus.Select(0,0); 
		}

		/// <summary>
		/// Only toggles Enabled; the menu item is created hidden, and this does not make it
		/// visible.
		/// </summary>
		public void SetConvertDatabaseEnabled(object sender, bool optionEnabled)
		{
			this.menuConvertDatabase.Enabled = optionEnabled;
		}

        /// <summary>
        /// Set-only; the value goes straight to the form's Icon.
        /// </summary>
        public System.Drawing.Icon WindowIcon
        {
            set
            {
                this.Icon = value;
            }
        }

        public CultureInfo MainCulture
        {
            get
            {
                return m_currentCulture;
            }
        }
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.menuConvertDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuRestart = new System.Windows.Forms.ToolStripMenuItem();
			this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.serverStatusDescription = new System.Windows.Forms.Label();
			this.loggingStatus = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuHelp});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptions,
            this.menuConvertDatabase,
            this.toolStripSeparator1,
            this.menuRestart,
            this.menuExit});
			this.menuFile.Name = "menuFile";
            resources.ApplyResources(this.menuFile, "menuFile");
			// 
			// menuOptions
			// 
			this.menuOptions.Name = "menuOptions";
            resources.ApplyResources(this.menuOptions, "menuOptions");
			this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
			// 
			// menuConvertDatabase
			// 
            resources.ApplyResources(this.menuConvertDatabase, "menuConvertDatabase");
			this.menuConvertDatabase.Name = "menuConvertDatabase";
			this.menuConvertDatabase.Visible = false;
			this.menuConvertDatabase.Click += new System.EventHandler(this.menuConvertDatabase_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// menuRestart
			// 
			this.menuRestart.Name = "menuRestart";
            resources.ApplyResources(this.menuRestart, "menuRestart");
			this.menuRestart.Click += new System.EventHandler(this.menuRestart_Click);
			// 
			// menuExit
			// 
			this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAbout});
			this.menuHelp.Name = "menuHelp";
            resources.ApplyResources(this.menuHelp, "menuHelp");
			// 
			// menuAbout
			// 
			this.menuAbout.Name = "menuAbout";
            resources.ApplyResources(this.menuAbout, "menuAbout");
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// serverStatusDescription
			// 
            resources.ApplyResources(this.serverStatusDescription, "serverStatusDescription");
			this.serverStatusDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.serverStatusDescription.Name = "serverStatusDescription";
			// 
			// loggingStatus
			// 
            resources.ApplyResources(this.loggingStatus, "loggingStatus");
            this.loggingStatus.BackColor = System.Drawing.SystemColors.Control;
			this.loggingStatus.Name = "loggingStatus";
			this.loggingStatus.ReadOnly = true;
			// 
			// MainWindow
			// 
            resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.loggingStatus);
			this.Controls.Add(this.serverStatusDescription);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainWindow";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Menu / Control Events
		private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // A close during session shutdown is allowed so the window does not hold up the
            // logoff.
            if (systemShutdown)
            {
                e.Cancel = false;
                return;
            }

            // User closed window, hide it.
            this.Hide();
            // Cancelling keeps the form and its controls alive so it can be shown again later.
            e.Cancel = true;
		}

        private void MainWindow_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            // Exits the server application before letting the session end.
            ServerApplication.getInstance().Exit();
            e.Cancel = false;
        }

		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			OptionsWindow dialog = new OptionsWindow();
			dialog.ShowDialog(this);
			// Disposed explicitly because a form shown with ShowDialog is not disposed when it
			// closes.
			dialog.Dispose();
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			Library.AboutWindow window = new Library.AboutWindow();
            window.SetIcon(Ixdalin.PRAESENSA.LoggingApplication.Server.Resources.App);
			window.ShowDialog(this);
			window.Dispose();
		}

		private void menuRestart_Click(object sender, EventArgs e)
		{
            // Nothing happens on No; on Yes the window is hidden before the restart starts.
            if (MessageBox.Show(this, ServerApplication.getInstance().GetResourceString(RESTART_CONFIRMATION), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
                this.Hide();

				// Call the function that actually restarts the 
				// console program.
				ServerApplication.getInstance().Restart();
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
            if (MessageBox.Show(this, ServerApplication.getInstance().GetResourceString(EXIT_CONFIRMATION), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
                this.Hide();

                // Call the function that actually exits the 
				// console program.
                ServerApplication.getInstance().Exit();
			}
		}

		/// <summary>
		/// The item stays disabled until SetConvertDatabaseEnabled is called with true; this
		/// handler never re-enables it.
		/// </summary>
		private void menuConvertDatabase_Click(object sender, EventArgs e)
		{
			// Prevent a rapid clicking of the menu
			// element or faster single click
			SetConvertDatabaseEnabled( this, false );
			LoggingApplicationDatabase.getInstance().DatabaseVersionUpgrade();
		}
		#endregion
	}
}
