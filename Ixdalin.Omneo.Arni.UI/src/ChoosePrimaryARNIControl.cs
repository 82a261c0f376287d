/*
 * A wizard step lists the given names in a list box so one can be picked. The constructor fills
 * the list and the label, and SelectedPrimary reads back the text of the selected entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI
{
    public partial class ChoosePrimaryARNIControl : BasicWizardControl
    {
        public override bool NextEnabled
        {
            get { return (true); }
        }

        public override bool BackEnabled
        {
            get { return (true); }
        }

        public string SelectedPrimary
        {
            get
            {
                // Stays null when nothing is selected, and adding items does not select one, so
                // callers must handle null.
                string primary = null;
                if (null != m_lbPrimaryARNIs.SelectedItem)
                    primary = m_lbPrimaryARNIs.SelectedItem.ToString();
                return (primary);
            }
        }

        public ChoosePrimaryARNIControl()
        {
            InitializeComponent();
        }

        public ChoosePrimaryARNIControl(string header, string stepText, string text, Collection<string> primaries)
            : base(header, stepText)
        {
            InitializeComponent();
            m_lbText.Text = text;
            // The primaries collection must not be null. Its order is kept in the list.
            m_lbPrimaryARNIs.Items.AddRange(primaries.ToArray());
        }
    }
}
