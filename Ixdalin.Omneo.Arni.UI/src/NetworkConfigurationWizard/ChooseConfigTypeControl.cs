using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Wizard page on which the user chooses to prepare a configuration file, to configure ARNIs
    /// now, or to apply a prepared configuration file to ARNIs.
    /// </summary>
    public class ChooseConfigTypeControl : BasicWizardControl
    {
        /// <summary>
        /// The kinds of work the new network configuration wizard does.
        /// </summary>
        public enum ConfigurationType
        {
            Preparation,
            Configuration,
            Applying
        }

        private RadioButton m_rbPreparation;
        private RadioButton m_rbConfiguration;
        private RadioButton m_rbApplying;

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
        /// The chosen kind of work.
        /// </summary>
        public ConfigurationType ConfigType
        {
            get
            {
                if (m_rbApplying.Checked)
                {
                    return ConfigurationType.Applying;
                }
                return m_rbConfiguration.Checked ? ConfigurationType.Configuration : ConfigurationType.Preparation;
            }
        }

        /// <summary>
        /// Constructor with default wizard control
        /// </summary>
        /// <param name="header"></param>
        /// <param name="stepText"></param>
        public ChooseConfigTypeControl(string header, string stepText)
            : base(header, stepText)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_rbPreparation = new RadioButton();
            this.m_rbConfiguration = new RadioButton();
            this.m_rbApplying = new RadioButton();
            this.SuspendLayout();
            // 
            // m_rbPreparation
            // 
            this.m_rbPreparation.Checked = true;
            this.m_rbPreparation.Location = new Point(20, 90);
            this.m_rbPreparation.Size = new Size(420, 24);
            this.m_rbPreparation.Name = "m_rbPreparation";
            this.m_rbPreparation.TabStop = true;
            this.m_rbPreparation.Text = Resources.WizardNewHeaderPreparation + " (save a configuration file)";
            // 
            // m_rbConfiguration
            // 
            this.m_rbConfiguration.Location = new Point(20, 120);
            this.m_rbConfiguration.Size = new Size(420, 24);
            this.m_rbConfiguration.Name = "m_rbConfiguration";
            this.m_rbConfiguration.Text = Resources.WizardNewHeaderConfiguration + " (configure ARNIs now)";
            // 
            // m_rbApplying
            // 
            this.m_rbApplying.Location = new Point(20, 150);
            this.m_rbApplying.Size = new Size(420, 24);
            this.m_rbApplying.Name = "m_rbApplying";
            this.m_rbApplying.Text = Resources.WizardNewHeaderApplying + " (from a prepared file)";
            // 
            // ChooseConfigTypeControl
            // 
            this.Controls.Add(this.m_rbPreparation);
            this.Controls.Add(this.m_rbConfiguration);
            this.Controls.Add(this.m_rbApplying);
            this.Name = "ChooseConfigTypeControl";
            this.ResumeLayout(false);
        }
    }
}
