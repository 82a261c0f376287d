using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// A window listing the log messages of a tool. Messages may come from any thread. Closing
    /// the window only hides it, until Teardown.
    /// </summary>
    public class LoggingWindow : Form
    {
        private readonly TextBox m_messages = new TextBox();
        private volatile bool m_tornDown;

        /// <summary>
        /// Creates the hidden window; its handle is made at once, on the creating thread, so
        /// messages from other threads are passed to that thread.
        /// </summary>
        public LoggingWindow()
        {
            this.Text = "Logging";
            this.ClientSize = new Size(640, 360);
            this.StartPosition = FormStartPosition.CenterScreen;

            m_messages.Multiline = true;
            m_messages.ReadOnly = true;
            m_messages.ScrollBars = ScrollBars.Both;
            m_messages.WordWrap = false;
            m_messages.Dock = DockStyle.Fill;
            this.Controls.Add(m_messages);

            this.CreateHandle();
        }

        /// <summary>
        /// Adds a message line.
        /// </summary>
        public void LogMessage(string message)
        {
            if (m_tornDown)
            {
                return;
            }
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() => this.LogMessage(message)));
                return;
            }
            m_messages.AppendText(message + Environment.NewLine);
        }

        /// <summary>
        /// Stops taking messages and lets the window close for good.
        /// </summary>
        public void Teardown()
        {
            m_tornDown = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!m_tornDown && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
