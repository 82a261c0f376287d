/*
 * Dialog that lists logging status messages in a read-only text box and is closed with its OK
 * button or Enter. SetLoggingStatus expects an ArrayList whose items are strings and joins them
 * into the box's text.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
	/// <summary>
	/// This form shows the logging status messages.
	/// </summary>
	public class LoggingStatusWindow : Form
	{
		private Label loggingStatusDescription;
		private TextBox loggingStatus;
		private Button ok;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public LoggingStatusWindow()
		{
			InitializeComponent();
		}

		public void SetLoggingStatus(ArrayList loggingStatusMessages) 
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("");
			// Each message becomes one line ending in CRLF, so messages a and b give "a\r\nb\r\n"
			// with a trailing line break. An empty list clears the box, and a non-string item
			// makes the cast throw.
			for (int i=0;i<loggingStatusMessages.Count;i++)
			{
				sb.Append((string) loggingStatusMessages[i]);
				sb.Append("\r\n");
			}
			loggingStatus.Text = sb.ToString();
			// Puts the caret at the start with nothing selected.
			loggingStatus.Select(0, 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggingStatusWindow));
			this.loggingStatusDescription = new System.Windows.Forms.Label();
			this.loggingStatus = new System.Windows.Forms.TextBox();
			this.ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// loggingStatusDescription
			// 
			this.loggingStatusDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.loggingStatusDescription, "loggingStatusDescription");
			this.loggingStatusDescription.Name = "loggingStatusDescription";
			// 
			// loggingStatus
			// 
			this.loggingStatus.BackColor = System.Drawing.SystemColors.Control;
			this.loggingStatus.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.loggingStatus, "loggingStatus");
			this.loggingStatus.Name = "loggingStatus";
			this.loggingStatus.ReadOnly = true;
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.ok, "ok");
			this.ok.Name = "ok";
			this.ok.UseVisualStyleBackColor = true;
			// 
			// LoggingStatusWindow
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ok);
			this.Controls.Add(this.loggingStatus);
			this.Controls.Add(this.loggingStatusDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoggingStatusWindow";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
