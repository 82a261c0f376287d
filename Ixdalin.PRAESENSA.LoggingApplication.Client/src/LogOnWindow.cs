using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
	/// <summary>
	/// This form is used for collecting user credentials.
	/// It extends the LogOnBaseForm (which contains just
	/// the visual parts of this window).
	/// </summary>
	public class LogOnWindow : LogOnBaseWindow
	{
		/// <summary>
		/// Resource keys looked up through the main window, not the text shown to the user.
		/// </summary>
		private const string USERPASSWORD_INVALID = "UserPasswordInvalid";
		private const string LOGON_FAILED = "LogonFailed";

		private System.ComponentModel.IContainer components;

		#region Construction and disposal
		public LogOnWindow()
		{
			InitializeComponent();
		}
		#endregion

		#region Window Designer generated code

		/// <summary>
		/// The credentials are checked by the main window; the dialog only closes when that logon
		/// succeeds.
		/// </summary>
		private void	ok_Click(object sender, EventArgs e)
		{

			string	userName = this.UserName;
			string	password = Password;

			// check user and password at the mainwindow
			if (MainWindow.getInstance().LogOn(userName, password)) 
			{
				// return dialog ok state 
				this.DialogResult = DialogResult.OK;
			} 
			else 
			{
				// return dialog error state 
				MessageBox.Show (this, MainWindow.getInstance().GetResourceString(USERPASSWORD_INVALID), 
					Application.ProductName + " - " + 
					MainWindow.getInstance().GetResourceString(LOGON_FAILED), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// None keeps the dialog open after a failed logon so the user can try again.
				this.DialogResult = DialogResult.None;
			}
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null)
					components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion

		void InitializeComponent()
		{
			this.SuspendLayout();
			this.ok.Click += new EventHandler(ok_Click);

			// 
			// LogonWindow
			// 
			this.ClientSize = new System.Drawing.Size(326, 107);
			this.Name = "LogOnWindow";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
