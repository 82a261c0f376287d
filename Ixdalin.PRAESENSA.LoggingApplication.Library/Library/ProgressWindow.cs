/*
 * Shows a progress bar and a Cancel button in a small fixed dialog; the caller sets
 * ProgressMaximum and ProgressValue, which are clamped before they reach the bar, and Cancel or
 * Escape give DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Shows the progress of a lengthy retrieval. The caller moves the progress and
    /// closes the window; Cancel or the close button ends the wait early.
    /// </summary>
    public class ProgressWindow : Form
    {
        private ProgressBar progressBar;
        private Button cancel;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        public int ProgressMaximum
        {
            get { return this.progressBar.Maximum; }
            // A maximum below 1 becomes 1, so 0 or a negative count still gives a usable bar.
            set { this.progressBar.Maximum = Math.Max(value, 1); }
        }

        /// <summary>
        /// The progress, kept within the maximum.
        /// </summary>
        public int ProgressValue
        {
            get { return this.progressBar.Value; }
            // Clamps into 0..Maximum, because the bar throws for values outside its range; with
            // Maximum 100, -5 becomes 0 and 250 becomes 100.
            set { this.progressBar.Value = Math.Min(Math.Max(value, 0), this.progressBar.Maximum); }
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.cancel = new Button();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(12, 12);
            this.progressBar.Maximum = 100;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(340, 23);
            // 
            // cancel
            // 
            this.cancel.DialogResult = DialogResult.Cancel;
            this.cancel.Location = new Point(277, 45);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(75, 23);
            this.cancel.Text = "Cancel";
            // 
            // ProgressWindow
            // 
            this.CancelButton = this.cancel;
            this.ClientSize = new Size(364, 80);
            this.ControlBox = true;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
