/*
 * Shows a fixed-size dialog with two radio buttons, OK and Cancel. Both buttons close it through
 * their DialogResult, and the caller then reads ApplySettings to learn which way the ARNI and the
 * configuration are brought back in sync.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;

namespace Ixdalin.Omneo.Arni.UI.Dialogs
{
    /// <summary>
    /// Asks how an ARNI whose settings differ from the configuration is brought back in sync:
    /// by applying the stored settings to the ARNI, or by taking over the ARNI's settings.
    /// </summary>
    public class OutOfSyncDialog : Form
    {
        private Label m_lblText;
        private RadioButton m_rbApplySettings;
        private RadioButton m_rbRetrieveSettings;
        private Button m_btnOK;
        private Button m_btnCancel;

        /// <summary>
        /// true to apply the stored settings to the ARNI, false to take over the ARNI's settings.
        /// </summary>
        public bool ApplySettings
        {
            // The apply button is checked in InitializeComponent, so OK with no change gives true.
            // The two buttons share one container, so false means the take-over button is checked.
            get { return m_rbApplySettings.Checked; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutOfSyncDialog"/> class.
        /// </summary>
        public OutOfSyncDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_lblText = new Label();
            this.m_rbApplySettings = new RadioButton();
            this.m_rbRetrieveSettings = new RadioButton();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.SuspendLayout();
            // 
            // m_lblText
            // 
            this.m_lblText.Location = new Point(12, 9);
            this.m_lblText.Size = new Size(400, 45);
            this.m_lblText.Name = "m_lblText";
            this.m_lblText.Text = "The settings of this ARNI differ from the settings in the configuration.";
            // 
            // m_rbApplySettings
            // 
            this.m_rbApplySettings.Checked = true;
            this.m_rbApplySettings.Location = new Point(24, 57);
            this.m_rbApplySettings.Size = new Size(388, 24);
            this.m_rbApplySettings.Name = "m_rbApplySettings";
            this.m_rbApplySettings.TabStop = true;
            this.m_rbApplySettings.Text = Resources.ApplySettings + " of the configuration to the ARNI";
            // 
            // m_rbRetrieveSettings
            // 
            this.m_rbRetrieveSettings.Location = new Point(24, 84);
            this.m_rbRetrieveSettings.Size = new Size(388, 24);
            this.m_rbRetrieveSettings.Name = "m_rbRetrieveSettings";
            this.m_rbRetrieveSettings.Text = "Take over the settings of the ARNI into the configuration";
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Location = new Point(246, 120);
            this.m_btnOK.Size = new Size(80, 25);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Text = "OK";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(332, 120);
            this.m_btnCancel.Size = new Size(80, 25);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Text = "Cancel";
            // 
            // OutOfSyncDialog
            // 
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(424, 157);
            this.Controls.Add(this.m_lblText);
            this.Controls.Add(this.m_rbApplySettings);
            this.Controls.Add(this.m_rbRetrieveSettings);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "OutOfSyncDialog";
            this.Text = Resources.ToolName;
            this.ResumeLayout(false);
        }
    }
}
