using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;

namespace Ixdalin.Omneo.Arni.UI.Dialogs
{
    /// <summary>
    /// Waits until every awaited ARNI is connected. It closes with OK when the last one connects,
    /// and with Cancel when the user stops waiting.
    /// </summary>
    public class WaitForArnisForm : Form
    {
        private Label m_lblText;
        private ListBox m_lbArnis;
        private Button m_btnCancel;
        private Collection<string> m_awaitedArnis;
        private Collection<string> m_connectedArnis = new Collection<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitForArnisForm"/> class.
        /// </summary>
        /// <param name="awaitedArnis">The IP addresses of the ARNIs to wait for.</param>
        public WaitForArnisForm(Collection<string> awaitedArnis)
        {
            m_awaitedArnis = awaitedArnis;
            InitializeComponent();
            UpdateList();
        }

        /// <summary>
        /// Gives the addresses of the ARNIs that are connected now. May be called from any thread.
        /// </summary>
        /// <param name="connectedArnis">The IP addresses of the connected ARNIs.</param>
        public void ConnectedARNIs(Collection<string> connectedArnis)
        {
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ConnectedARNIs(connectedArnis)));
                return;
            }

            m_connectedArnis = connectedArnis;
            UpdateList();
            if (this.Visible && AllConnected())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Closes at once when all awaited ARNIs were already connected before the dialog opened.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (AllConnected())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private bool AllConnected()
        {
            foreach (string ip in m_awaitedArnis)
            {
                if (!m_connectedArnis.Contains(ip))
                {
                    return false;
                }
            }
            return true;
        }

        private void UpdateList()
        {
            m_lbArnis.Items.Clear();
            foreach (string ip in m_awaitedArnis)
            {
                m_lbArnis.Items.Add(string.Format("{0} ({1})", ip, m_connectedArnis.Contains(ip) ? "connected" : "waiting"));
            }
        }

        private void InitializeComponent()
        {
            this.m_lblText = new Label();
            this.m_lbArnis = new ListBox();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_lblText
            // 
            this.m_lblText.Location = new Point(12, 9);
            this.m_lblText.Size = new Size(360, 20);
            this.m_lblText.Name = "m_lblText";
            this.m_lblText.Text = Resources.WaitingForARNIsToConnect;
            // 
            // m_lbArnis
            // 
            this.m_lbArnis.Location = new Point(12, 32);
            this.m_lbArnis.Size = new Size(360, 108);
            this.m_lbArnis.Name = "m_lbArnis";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(292, 150);
            this.m_btnCancel.Size = new Size(80, 25);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Text = "Cancel";
            // 
            // WaitForArnisForm
            // 
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(384, 187);
            this.Controls.Add(this.m_lblText);
            this.Controls.Add(this.m_lbArnis);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "WaitForArnisForm";
            this.Text = Resources.ToolName;
            this.ResumeLayout(false);
        }
    }
}
