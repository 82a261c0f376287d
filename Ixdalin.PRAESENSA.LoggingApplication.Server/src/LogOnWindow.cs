using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	/// <summary>
	/// Return dialog result from console logon screen.
	/// </summary>
	public class LogOnWindow : Ixdalin.PRAESENSA.LoggingApplication.Library.LogOnBaseWindow
	{
		private System.ComponentModel.Container components = null;
        private const string INVALID_USERNAME_PASSWORD = "InvalidUsernamePassword";

		public LogOnWindow()
		{
			InitializeComponent();

			// Default to the center of the screen
			this.StartPosition = FormStartPosition.CenterScreen;
			// Prefixes the title set in the base window with the product name, so the title reads
			// "<product> <base title>".
			this.Text = string.Format("{0} {1}", Application.ProductName, this.Text);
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
			this.SuspendLayout();
			//
			// ok
			//
			this.ok.Click +=  new EventHandler(this.ok_Click);
			//
			// LogOnWindow
			//
            ClientSize = new System.Drawing.Size(326, 107);
			this.Name = "LogOnWindow";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

		/// <summary>
		/// Valiate User name and password and returns dialog result
		/// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            // Passes only when the name matches the stored logging server user name and the hash
            // of the typed password equals the stored hash; the plain password is never compared
            // directly.
            string username = UserName;
            string password = Password; // un-hashed password
			bool credentialsOk = false;

            // username and password validation
            if (username.Equals(LoggingApplicationDatabase.getInstance().getSecurity().GetUserName(UserType.LoggingServer)) &&
                LoggingApplicationDatabase.getInstance().getSecurity().HashPassword(UserType.LoggingServer, password).Equals(LoggingApplicationDatabase.getInstance().getSecurity().GetPasswordHash(UserType.LoggingServer)))
            {
				credentialsOk = true;
				// login worked, return the OK dialog result
				DialogResult = DialogResult.OK;
            }

			// On failure DialogResult is set to None so the dialog stays open for another try
			// instead of closing.
			if ( !credentialsOk )
			{
				DialogResult = DialogResult.None;
				MessageBox.Show(this, ServerApplication.getInstance().GetResourceString(INVALID_USERNAME_PASSWORD),
					Application.ProductName + " Log On Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
        }

	}
}
