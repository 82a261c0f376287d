using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// A modal dialog that runs a ThWorkerFunction on a thread of its own and shows its actions.
    /// It closes when the worker returns: with OK when the worker reported Ready, else with
    /// Cancel. An abortable dialog has a Cancel button that sets Aborted.
    /// </summary>
    public class ProgressForm : Form, IProgress
    {
        private readonly Label m_action = new Label();
        private readonly ProgressBar m_progressBar = new ProgressBar();
        private readonly Button m_cancel = new Button();
        private readonly ThWorkerFunction m_worker;
        private readonly object[] m_arguments;
        private readonly bool m_abortable;
        private Thread m_workerThread;
        private volatile bool m_aborted;
        private volatile bool m_ready;

        /// <summary>
        /// Creates the dialog; the worker starts when it shows.
        /// </summary>
        /// <param name="title">Window title.</param>
        /// <param name="text">Text shown until the worker sets an action.</param>
        /// <param name="abortable">True to offer a Cancel button.</param>
        /// <param name="worker">The work to run.</param>
        /// <param name="arguments">Handed to the worker as they are.</param>
        public ProgressForm(string title, string text, bool abortable, ThWorkerFunction worker, object[] arguments)
        {
            m_worker = worker;
            m_arguments = arguments;
            m_abortable = abortable;

            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(400, 110);

            m_action.Text = text;
            m_action.SetBounds(12, 12, 376, 32);
            m_progressBar.Style = ProgressBarStyle.Marquee;
            m_progressBar.SetBounds(12, 48, 376, 20);
            m_cancel.Text = "Cancel";
            m_cancel.SetBounds(313, 78, 75, 23);
            m_cancel.Visible = abortable;
            m_cancel.Click += this.OnCancelClicked;

            this.Controls.Add(m_action);
            this.Controls.Add(m_progressBar);
            this.Controls.Add(m_cancel);
        }

        /// <summary>
        /// Gets a value indicating whether the user asked to abort.
        /// </summary>
        public bool Aborted
        {
            get { return m_aborted; }
        }

        /// <summary>
        /// Gets or sets the result of the work.
        /// </summary>
        public object ReturnValue { get; set; }

        /// <summary>
        /// Gets the text the worker last passed to Ready.
        /// </summary>
        public string ErrorText { get; private set; }

        public void SetAction(string action)
        {
            this.BeginInvoke(new MethodInvoker(() => m_action.Text = action));
        }

        public void Ready()
        {
            m_ready = true;
        }

        public void Ready(string text)
        {
            this.ErrorText = text;
            this.SetAction(text);
            m_ready = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_workerThread = new Thread(this.RunWorker);
            m_workerThread.Name = "ProgressForm " + this.Text;
            m_workerThread.IsBackground = true;
            m_workerThread.Start();
        }

        /// <summary>
        /// The dialog stays open while the worker runs; closing it then counts as Cancel.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_workerThread != null && m_workerThread.IsAlive)
            {
                e.Cancel = true;
                if (m_abortable)
                {
                    this.OnCancelClicked(this, EventArgs.Empty);
                }
            }
            base.OnFormClosing(e);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            m_aborted = true;
            m_cancel.Enabled = false;
        }

        private void RunWorker()
        {
            try
            {
                m_worker(this, m_arguments);
            }
            finally
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    m_workerThread.Join();
                    this.DialogResult = m_ready ? DialogResult.OK : DialogResult.Cancel;
                }));
            }
        }
    }
}
