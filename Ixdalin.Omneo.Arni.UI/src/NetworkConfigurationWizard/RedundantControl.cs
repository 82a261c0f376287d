using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Redundant/non-redundant radio buttons
    /// </summary>
    public partial class RedundantControl : BasicWizardControl
    {
        /// <summary>
        /// If true, then Next is always enabled.
        /// </summary>
        public override bool NextEnabled
        {
            // A choice always exists, because the designer pre-checks Yes and the two radio
            // buttons exclude each other.
            get { return true; }
        }

        /// <summary>
        /// If true, then Back is always enabled.
        /// </summary>
        public override bool BackEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Redundant of not?!
        /// </summary>
        public bool Redundant
        {
            get
            {
                // The property is true only when Yes is checked. With the designer default, the
                // result is redundant.
                return m_rbYes.Checked;
            }
        }

        /// <summary>
        /// Constructor for the control
        /// </summary>
        public RedundantControl()
        {
            // No default is set here because the designer already checks Yes.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with default wizard control
        /// </summary>
        /// <param name="header"></param>
        /// <param name="stepText"></param>
        public RedundantControl(string header, string stepText)
            : base(header, stepText)
        {
            InitializeComponent();
        }
    }
}
