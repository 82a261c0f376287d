/*
 * Turns two button-style radio buttons into one unicast or multicast choice; the multicast
 * button's checked state alone decides SelectedItem and raises SelectionChanged.
 */
using System;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Helpers;

namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    public partial class UnicastMulticastSelection : UserControl
    {
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Anything other than a checked multicast button reads as UNICAST, including the state
        /// where neither button is checked.
        /// </summary>
        public UnicastMulticastEnum SelectedItem { get{return rbMulticast.Checked ? UnicastMulticastEnum.MULTICAST : UnicastMulticastEnum.UNICAST;} }
        public UnicastMulticastSelection()
        {
            InitializeComponent();
            Initialize(UnicastMulticastEnum.MULTICAST);
        }

        public void Initialize(UnicastMulticastEnum beginValue)
        {
            // Only an exact match checks a button, so a value equal to neither leaves both
            // unchecked.
            rbMulticast.Checked = UnicastMulticastEnum.MULTICAST == beginValue;
            rbUnicast.Checked = UnicastMulticastEnum.UNICAST == beginValue;
        }

        /// <summary>
        /// The two buttons share a parent and uncheck each other, so this one handler fires on
        /// every flip in either direction.
        /// </summary>
        private void rbMulticast_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }
    }
}
