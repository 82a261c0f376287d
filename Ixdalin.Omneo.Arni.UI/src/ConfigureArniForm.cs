using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI.Controls;

namespace Ixdalin.Omneo.Arni.UI
{
    /// <summary>
    /// Dialog that shows one ARNI configuration in an <see cref="ArniConfigurationControl"/> for the
    /// wizards. OK is accepted only when the control's inputs are valid.
    /// </summary>
    public class ConfigureArniForm : Form
    {
        private Label m_lblStepText;
        private ArniConfigurationControl m_arniConfigurationControl;
        private Button m_btnOK;
        private Button m_btnCancel;
        private Panel m_pnlButtons;

        /// <summary>
        /// The configuration as edited in the dialog.
        /// </summary>
        public ArniConfiguration Configuration
        {
            get { return m_arniConfigurationControl.Configuration; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureArniForm"/> class.
        /// </summary>
        /// <param name="stepText">Text shown above the settings.</param>
        /// <param name="configuration">The configuration to edit.</param>
        /// <param name="primary">true to show the primary half of the configuration, false for the secondary.</param>
        /// <param name="readOnly">true to show the settings without editing.</param>
        /// <param name="prepare">true when a configuration is prepared for later use.</param>
        /// <param name="hostNameReadOnly">true when the host name cannot be edited.</param>
        /// <param name="ipAddressesReadOnly">true when the IP addresses cannot be edited.</param>
        /// <param name="singleSubnet">true for a single subnet configuration.</param>
        /// <param name="igmpEnabled">true when the IGMP querier settings can be edited.</param>
        public ConfigureArniForm(string stepText, ArniConfiguration configuration, bool primary, bool readOnly, bool prepare,
            bool hostNameReadOnly, bool ipAddressesReadOnly, bool singleSubnet, bool igmpEnabled)
        {
            InitializeComponent();

            m_lblStepText.Text = stepText;
            // Primary and the read-only flags are set before the configuration, because the
            // control fills its widgets from them when the configuration is set.
            m_arniConfigurationControl.Primary = primary;
            m_arniConfigurationControl.HostNameReadOnly = hostNameReadOnly;
            m_arniConfigurationControl.IPAddressesReadOnly = ipAddressesReadOnly;
            m_arniConfigurationControl.SingleSubnet = singleSubnet;
            m_arniConfigurationControl.IgmpEnabled = igmpEnabled;
            m_arniConfigurationControl.Configuration = configuration;
            m_arniConfigurationControl.ReadOnly = readOnly;
        }

        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            if (m_arniConfigurationControl.ValidateInputs())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void InitializeComponent()
        {
            this.m_lblStepText = new Label();
            this.m_arniConfigurationControl = new ArniConfigurationControl();
            this.m_pnlButtons = new Panel();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.m_pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblStepText
            // 
            this.m_lblStepText.Dock = DockStyle.Top;
            this.m_lblStepText.Padding = new Padding(6);
            this.m_lblStepText.Size = new Size(560, 40);
            this.m_lblStepText.Name = "m_lblStepText";
            // 
            // m_arniConfigurationControl
            // 
            this.m_arniConfigurationControl.Dock = DockStyle.Fill;
            this.m_arniConfigurationControl.Name = "m_arniConfigurationControl";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new Point(380, 8);
            this.m_btnOK.Size = new Size(80, 25);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Text = "OK";
            this.m_btnOK.Click += new EventHandler(this.OnOKButtonClicked);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(470, 8);
            this.m_btnCancel.Size = new Size(80, 25);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Text = "Cancel";
            // 
            // m_pnlButtons
            // 
            this.m_pnlButtons.Controls.Add(this.m_btnOK);
            this.m_pnlButtons.Controls.Add(this.m_btnCancel);
            this.m_pnlButtons.Dock = DockStyle.Bottom;
            this.m_pnlButtons.Size = new Size(560, 40);
            this.m_pnlButtons.Name = "m_pnlButtons";
            // 
            // ConfigureArniForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(560, 480);
            this.Controls.Add(this.m_arniConfigurationControl);
            this.Controls.Add(this.m_pnlButtons);
            this.Controls.Add(this.m_lblStepText);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ConfigureArniForm";
            this.Text = Properties.Resources.ToolName;
            this.m_pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
