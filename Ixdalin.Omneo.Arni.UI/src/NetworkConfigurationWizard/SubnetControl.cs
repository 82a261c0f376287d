using System;

using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Single/multiple radio buttons
    /// </summary>
    public partial class SubnetControl : BasicWizardControl
    {
        /// <summary>
        /// If true, then Next is always enabled.
        /// </summary>
        public override bool NextEnabled
        {
            // A choice always exists, because the designer pre-checks Single and the two radio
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
        /// Single or Multiple subnet
        /// </summary>
        public bool SingleSubnet
        {
            get
            {
                // The property is false only when Multiple is checked. With the designer default,
                // the result is a single subnet.
                return m_rbSingle.Checked;
            }
        }

        /// <summary>
        /// Constructor for the control
        /// </summary>
        public SubnetControl()
        {
            // No default is set here because the designer already checks Single.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with default wizard control
        /// </summary>
        /// <param name="header"></param>
        /// <param name="stepText"></param>
        public SubnetControl(string header, string stepText)
            : base(header, stepText)
        {
            InitializeComponent();
        }
    }
}
