using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Nr of subnets class
    /// </summary>
    public partial class NrSubnetsControl : BasicWizardControl
    {
        /// <summary>
        /// If true, then Next is always enabled.
        /// </summary>
        public override bool NextEnabled
        {
            // Next can stay enabled because the constructor always selects an item and the list
            // style allows no free text.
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
        /// Gets the nr subnets.
        /// </summary>
        /// <value>The nr subnets.</value>
        public int NrSubnets
        {
            get
            {
                // Index 0 maps to 2 subnets, so the 39 entries cover 2 to 40. With no selection,
                // index -1 would give 1.
                return m_cbNrSubnets.SelectedIndex + 2;
            }
        }

        /// <summary>
        /// Constructor for the control
        /// </summary>
        public NrSubnetsControl()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates the combo box and fills its
            // items.
            m_cbNrSubnets.SelectedIndex = 0;
        }

        /// <summary>
        /// Constructor with default wizard control
        /// </summary>
        /// <param name="header"></param>
        /// <param name="stepText"></param>
        public NrSubnetsControl(string header, string stepText)
            : base(header, stepText)
        {
            InitializeComponent();
            m_cbNrSubnets.SelectedIndex = 0;
        }
    }
}
