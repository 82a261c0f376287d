/*
 * A modal dialog that collects a user name and a password typed twice. Its OK button is enabled
 * only while all three fields meet the length minimums and both password entries match. Every text
 * change reruns the same check, and callers read UserName and Password once the dialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
  public class UserNamePasswordWindow : System.Windows.Forms.Form
  {
    /// <summary>
    /// Resource key for the mismatch warning, resolved through ServerApplication.
    /// </summary>
    private const string UNEQUAL_PASSWORDS = "Unequal_Passwords";
    private const int MINIMUM_USER_NAME_LENGTH = 4;
    private const int MINIMUM_PASSWORD_LENGTH = 4;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label userNameDescription;
    private System.Windows.Forms.Label passwordDescription;
    private System.Windows.Forms.Label verifyPasswordDescription;
    private System.Windows.Forms.TextBox userName;
    private System.Windows.Forms.TextBox password;
    private System.Windows.Forms.TextBox verifyPassword;
    private System.Windows.Forms.Button OK;
    private System.Windows.Forms.Button cancel;

    public UserNamePasswordWindow(string captionPrefix)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // This must run after InitializeComponent, because the base caption is applied from
      // resources there; the prefix is then placed in front of it.
      this.Text = string.Format("{0}{1}", captionPrefix, this.Text);
      OK.Enabled = false;
    }

    public string UserName
    {
      get { return userName.Text; }
      set
      {
        userName.Text = value;
        // Leaves the caret at the start with nothing selected after the field is filled from code.
        userName.Select(0, 0);
      }
    }

    public string Password
    {
      get { return password.Text; }
    }

    private void CheckInput()
    {
      // All four conditions must hold. For example, user name "abcd" with passwords "pass" and
      // "pass" enables OK, while a user name of "abc" or any 3-character password keeps it
      // disabled.
      if ((userName.Text.Length >= MINIMUM_USER_NAME_LENGTH) && (password.Text.Length >= MINIMUM_PASSWORD_LENGTH)
        && (verifyPassword.Text.Length >= MINIMUM_PASSWORD_LENGTH)
        && string.Equals(password.Text, verifyPassword.Text, StringComparison.InvariantCulture))
      {
        OK.Enabled = true;
      }
      else
      {
        OK.Enabled = false;
      }
    }

    private void OK_Click(object sender, System.EventArgs e)
    {
      // Compares the two entries again with ordinal != before setting the result.
      if (this.password.Text != this.verifyPassword.Text)
      {
        MessageBox.Show(this, ServerApplication.getInstance().GetResourceString(UNEQUAL_PASSWORDS), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        this.DialogResult = DialogResult.OK;
      }
    }

    private void userName_TextChanged(object sender, System.EventArgs e)
    {
      CheckInput();
    }

    private void password_TextChanged(object sender, System.EventArgs e)
    {
      CheckInput();
    }

    private void verifyPassword_TextChanged(object sender, System.EventArgs e)
    {
      CheckInput();
    }

        /// <inheritdoc cref="Form.Dispose(bool)" />
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container only on an explicit Dispose call, not when called
            // from a finalizer.
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent( )
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UserNamePasswordWindow ) );
            this.userNameDescription = new System.Windows.Forms.Label( );
            this.passwordDescription = new System.Windows.Forms.Label( );
            this.verifyPasswordDescription = new System.Windows.Forms.Label( );
            this.userName = new System.Windows.Forms.TextBox( );
            this.password = new System.Windows.Forms.TextBox( );
            this.verifyPassword = new System.Windows.Forms.TextBox( );
            this.OK = new System.Windows.Forms.Button( );
            this.cancel = new System.Windows.Forms.Button( );
            this.SuspendLayout( );
            // 
            // userNameDescription
            // 
            this.userNameDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources( this.userNameDescription, "userNameDescription" );
            this.userNameDescription.Name = "userNameDescription";
            // 
            // passwordDescription
            // 
            this.passwordDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources( this.passwordDescription, "passwordDescription" );
            this.passwordDescription.Name = "passwordDescription";
            // 
            // verifyPasswordDescription
            // 
            this.verifyPasswordDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources( this.verifyPasswordDescription, "verifyPasswordDescription" );
            this.verifyPasswordDescription.Name = "verifyPasswordDescription";
            // 
            // userName
            // 
            resources.ApplyResources( this.userName, "userName" );
            this.userName.Name = "userName";
            this.userName.TextChanged += new System.EventHandler( this.userName_TextChanged );
            // 
            // password
            // 
            resources.ApplyResources( this.password, "password" );
            this.password.Name = "password";
            this.password.TextChanged += new System.EventHandler( this.password_TextChanged );
            // 
            // verifyPassword
            // 
            resources.ApplyResources( this.verifyPassword, "verifyPassword" );
            this.verifyPassword.Name = "verifyPassword";
            this.verifyPassword.TextChanged += new System.EventHandler( this.verifyPassword_TextChanged );
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources( this.OK, "OK" );
            this.OK.Name = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler( this.OK_Click );
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources( this.cancel, "cancel" );
            this.cancel.Name = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // UserNamePasswordWindow
            // 
            this.AcceptButton = this.OK;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.Controls.Add( this.cancel );
            this.Controls.Add( this.OK );
            this.Controls.Add( this.verifyPassword );
            this.Controls.Add( this.password );
            this.Controls.Add( this.userName );
            this.Controls.Add( this.verifyPasswordDescription );
            this.Controls.Add( this.passwordDescription );
            this.Controls.Add( this.userNameDescription );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserNamePasswordWindow";
            this.ResumeLayout( false );
            this.PerformLayout( );
        }
    }
}
