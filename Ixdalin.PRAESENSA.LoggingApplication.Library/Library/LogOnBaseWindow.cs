/*
 * Builds a fixed-size log on dialog with a user name box, a masked password box and OK and Cancel
 * buttons, and returns the typed text unchanged through UserName and Password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// The visual part of the log on windows: user name, password, OK and Cancel.
    /// The derived windows check the credentials in the click handler of ok.
    /// </summary>
    public class LogOnBaseWindow : Form
    {
        protected Label userNameLabel;
        protected Label passwordLabel;
        protected TextBox userName;
        protected TextBox password;
        /// <summary>
        /// Enter presses ok, but ok has no DialogResult, so clicking it does not close the dialog
        /// until a handler sets one.
        /// </summary>
        protected Button ok;
        protected Button cancel;

        public LogOnBaseWindow()
        {
            InitializeComponent();
        }

        public string UserName
        {
            get { return this.userName.Text; }
        }

        public string Password
        {
            get { return this.password.Text; }
        }

        private void InitializeComponent()
        {
            this.userNameLabel = new Label();
            this.passwordLabel = new Label();
            this.userName = new TextBox();
            this.password = new TextBox();
            this.ok = new Button();
            this.cancel = new Button();
            this.SuspendLayout();
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new Point(12, 15);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new Size(90, 20);
            this.userNameLabel.Text = "User name:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new Point(12, 44);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(90, 20);
            this.passwordLabel.Text = "Password:";
            // 
            // userName
            // 
            this.userName.Location = new Point(108, 12);
            this.userName.Name = "userName";
            this.userName.Size = new Size(206, 20);
            this.userName.TabIndex = 0;
            // 
            // password
            // 
            this.password.Location = new Point(108, 41);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new Size(206, 20);
            this.password.TabIndex = 1;
            // 
            // ok
            // 
            this.ok.Location = new Point(158, 74);
            this.ok.Name = "ok";
            this.ok.Size = new Size(75, 23);
            this.ok.TabIndex = 2;
            this.ok.Text = "OK";
            // 
            // cancel
            // 
            this.cancel.DialogResult = DialogResult.Cancel;
            this.cancel.Location = new Point(239, 74);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(75, 23);
            this.cancel.TabIndex = 3;
            this.cancel.Text = "Cancel";
            // 
            // LogOnBaseWindow
            // 
            this.AcceptButton = this.ok;
            this.CancelButton = this.cancel;
            this.ClientSize = new Size(326, 107);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userName);
            this.Controls.Add(this.password);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogOnBaseWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Log On";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
