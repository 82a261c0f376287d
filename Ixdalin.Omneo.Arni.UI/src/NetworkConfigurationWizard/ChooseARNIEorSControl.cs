using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Wizard page on which the user chooses the ARNI type: Enterprise or Standard.
    /// </summary>
    public class ChooseARNIEorSControl : BasicWizardControl
    {
        private RadioButton m_rbEnterprise;
        private RadioButton m_rbStandard;

        /// <summary>
        /// A choice always exists, so Next is always enabled.
        /// </summary>
        public override bool NextEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Back is always enabled.
        /// </summary>
        public override bool BackEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// true when the Standard type is chosen, false for Enterprise.
        /// </summary>
        public bool SType
        {
            get { return m_rbStandard.Checked; }
        }

        /// <summary>
        /// Constructor with default wizard control
        /// </summary>
        /// <param name="header"></param>
        /// <param name="stepText"></param>
        public ChooseARNIEorSControl(string header, string stepText)
            : base(header, stepText)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_rbEnterprise = new RadioButton();
            this.m_rbStandard = new RadioButton();
            this.SuspendLayout();
            // 
            // m_rbEnterprise
            // 
            this.m_rbEnterprise.Location = new Point(20, 90);
            this.m_rbEnterprise.Size = new Size(420, 24);
            this.m_rbEnterprise.Name = "m_rbEnterprise";
            this.m_rbEnterprise.Text = Resources.TypeEnterprise + " (ARNI-" + Resources.TypeEnterpriseShort + ")";
            // 
            // m_rbStandard
            // 
            this.m_rbStandard.Checked = true;
            this.m_rbStandard.Location = new Point(20, 120);
            this.m_rbStandard.Size = new Size(420, 24);
            this.m_rbStandard.Name = "m_rbStandard";
            this.m_rbStandard.TabStop = true;
            this.m_rbStandard.Text = Resources.TypeStandard + " (ARNI-" + Resources.TypeStandardShort + ")";
            // 
            // ChooseARNIEorSControl
            // 
            this.Controls.Add(this.m_rbEnterprise);
            this.Controls.Add(this.m_rbStandard);
            this.Name = "ChooseARNIEorSControl";
            this.ResumeLayout(false);
        }
    }
}
