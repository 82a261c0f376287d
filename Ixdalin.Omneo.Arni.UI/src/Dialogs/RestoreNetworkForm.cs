/*
 * Asks for one ARNI address and accepts it only after it parses as an Ip4Address. OK runs
 * OnOKButtonClicked, which shows a warning and keeps the dialog open when the entry is empty or
 * does not parse. Otherwise it closes with OK. The protected constructor lets subclasses reuse
 * this layout with their own text and caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.Arni.UI.Dialogs
{
    /// <summary>
    /// Asks for the IP address of an ARNI from which the network configuration is restored.
    /// </summary>
    public class RestoreNetworkForm : Form
    {
        private Label m_lblText;
        private Label m_lblIPAddress;
        private TextBox m_tbIPAddress;
        private Button m_btnOK;
        private Button m_btnCancel;

        /// <summary>
        /// The IP address entered, after OK.
        /// </summary>
        public string IPAddress
        {
            // After OK this holds the address as OnOKButtonClicked rewrote it, not as it was
            // typed.
            get { return m_tbIPAddress.Text; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreNetworkForm"/> class.
        /// </summary>
        public RestoreNetworkForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same dialog with another text and caption.
        /// </summary>
        protected RestoreNetworkForm(string text, string caption)
            : this()
        {
            // This runs after InitializeComponent through this(), so these values replace the
            // default label text and caption.
            this.m_lblText.Text = text;
            this.Text = caption;
        }

        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            Ip4Address address;
            if (string.IsNullOrEmpty(m_tbIPAddress.Text))
            {
                MessageBox.Show(Resources.NoIPAddressProvided, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!Ip4Address.TryParse(m_tbIPAddress.Text, out address))
            {
                MessageBox.Show(Resources.InvalidIP4Address, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Writing the parsed value back means IPAddress returns the text of
                // Ip4Address.ToString rather than the raw input.
                m_tbIPAddress.Text = address.ToString();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void InitializeComponent()
        {
            this.m_lblText = new Label();
            this.m_lblIPAddress = new Label();
            this.m_tbIPAddress = new TextBox();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_lblText
            // 
            this.m_lblText.Location = new Point(12, 9);
            this.m_lblText.Size = new Size(360, 45);
            this.m_lblText.Name = "m_lblText";
            this.m_lblText.Text = "Enter the IP address of an ARNI in the network. The configuration of all ARNIs it knows is read back.";
            // 
            // m_lblIPAddress
            // 
            this.m_lblIPAddress.Location = new Point(12, 63);
            this.m_lblIPAddress.Size = new Size(120, 20);
            this.m_lblIPAddress.Name = "m_lblIPAddress";
            this.m_lblIPAddress.Text = Resources.DeviceIPAddress;
            // 
            // m_tbIPAddress
            // 
            this.m_tbIPAddress.Location = new Point(140, 60);
            this.m_tbIPAddress.Size = new Size(150, 20);
            this.m_tbIPAddress.Name = "m_tbIPAddress";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new Point(206, 100);
            this.m_btnOK.Size = new Size(80, 25);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Text = "OK";
            this.m_btnOK.Click += new EventHandler(this.OnOKButtonClicked);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(292, 100);
            this.m_btnCancel.Size = new Size(80, 25);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Text = "Cancel";
            // 
            // RestoreNetworkForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(384, 137);
            this.Controls.Add(this.m_lblText);
            this.Controls.Add(this.m_lblIPAddress);
            this.Controls.Add(this.m_tbIPAddress);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "RestoreNetworkForm";
            this.Text = "Restore configuration from ARNIs";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
