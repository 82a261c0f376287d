/*
 * A wizard step offers four device kinds as radio buttons and reports the one the user picked. The
 * full constructor decides which buttons can be used and which one starts checked, based on
 * whether there is a single subnet and which secondary kinds are allowed. ChosenType and
 * ChosenArniString then read the checked button back, as an enum value or as that button's label,
 * and both fall back to the same button when none is checked.
 */
using System.Windows.Forms;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI
{
    public partial class ChooseARNITypeControl : BasicWizardControl
    {
        public enum ArniType
        {
            PrimaryWithRedundancy,
            PrimaryWithoutRedundancy,
            SecondaryEnterprise,
            SecondaryStandard,
            /// <summary>
            /// Redundant has the same underlying value as PrimaryWithRedundancy, so any comparison
            /// treats them as one value, and a switch cannot list both as separate case labels.
            /// </summary>
            Redundant = PrimaryWithRedundancy
        }

        /// <summary>
        /// Next is never blocked, since ChosenType always yields a value through its fallback.
        /// </summary>
        public override bool NextEnabled
        {
            get { return (true); }
        }

        public override bool BackEnabled
        {
            get { return (true); }
        }

        public ArniType ChosenType
        {
            get
            {
                if (m_rbPrimRed.Checked)
                    return (ArniType.PrimaryWithRedundancy);
                else if (m_rbPrimNotRed.Checked)
                    return (ArniType.PrimaryWithoutRedundancy);
                else if (m_rbSecEnterprise.Checked)
                    return (ArniType.SecondaryEnterprise);
                else if (m_rbSecStandard.Checked)
                    return (ArniType.SecondaryStandard);
                // Reached when no button is checked, for example with a single subnet and both
                // secondary kinds disabled, since the constructor then checks nothing.
                return (ArniType.PrimaryWithoutRedundancy);
            }
        }

        public string ChosenArniString
        {
            get
            {
                if (m_rbPrimRed.Checked)
                    return (m_rbPrimRed.Text);
                else if (m_rbPrimNotRed.Checked)
                    return (m_rbPrimNotRed.Text);
                else if (m_rbSecEnterprise.Checked)
                    return (m_rbSecEnterprise.Text);
                else if (m_rbSecStandard.Checked)
                    return (m_rbSecStandard.Text);
                // Uses the same fallback as ChosenType, so the label text and the enum value
                // always name the same button.
                return (m_rbPrimNotRed.Text);
            }
        }

        /// <summary>
        /// Skips the enabling and pre-checking that the full constructor does.
        /// </summary>
        public ChooseARNITypeControl()
        {
            InitializeComponent();
        }

        public ChooseARNITypeControl(string header, string stepText, bool singleSubnet, bool secEntEnabled, bool secStandardEnabled)
            : base(header, stepText)
        {
            InitializeComponent();
            // With a single subnet, neither primary kind can be chosen.
            m_rbPrimRed.Enabled = !singleSubnet;
            m_rbPrimNotRed.Enabled = !singleSubnet;
            m_rbSecEnterprise.Enabled = secEntEnabled;
            m_rbSecStandard.Enabled = secStandardEnabled;

            // Radio buttons in the same container exclude each other, so checking one clears the
            // rest. With a single subnet, enterprise is preferred over standard, and if neither is
            // enabled nothing is checked. Otherwise primary with redundancy starts selected.
            if (singleSubnet)
            {
                if (m_rbSecEnterprise.Enabled)
                    m_rbSecEnterprise.Checked = true;
                else if (m_rbSecStandard.Enabled)
                    m_rbSecStandard.Checked = true;
            }
            else
            {
                m_rbPrimRed.Checked = true;
            }
        }

    }
}
