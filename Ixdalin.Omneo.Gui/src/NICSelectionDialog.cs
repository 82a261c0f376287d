using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Ixdalin.Omneo.Gui
{
    #region NICSelectionDialog

    [ExcludeFromCodeCoverage]
    internal partial class NICSelectionDialog : Form
    {
        #region Members

        // A mapping from the index property to the interface data.
        private Dictionary<int, InterfaceData> m_ipv4Data = new Dictionary<int, InterfaceData>();
        /// <summary>
        /// Keyed by InterfaceIndex, the same value the combo box uses as its ValueMember.
        /// </summary>
        private Dictionary<int, InterfaceData> m_ipv6Data = new Dictionary<int, InterfaceData>();

        #endregion

        /// <summary>
        /// Default constructor for the Form.
        /// </summary>
        public NICSelectionDialog()
        {
            // Leaves both maps as the empty dictionaries from the field initializers.
            this.InitializeComponent();
        }

        /// <summary>
        /// Main constructor for NICSelectionDialog
        /// </summary>
        /// <param name="title">The window's title.</param>
        /// <param name="userHint">The hint shown to the user above the adapter list.</param>
        /// <param name="ipv4Adapters">A mapping from the index property to user facing data, used to list each IPv4 nic supported by the system.  If this argument is null, no IPv4 NICs will be included.</param>
        /// <param name="ipv6Adapters">A mapping from the index property to user facing data, used to list each IPv6 nic supported by the system.  If this argument is null, no IPv6 NICs will be included.</param>
        public NICSelectionDialog(string title, string userHint, Dictionary<int, InterfaceData> ipv4Adapters, Dictionary<int, InterfaceData> ipv6Adapters)
        {
            // Determine how the NIC type radio buttons should be displayed
            bool listIPv4 = (ipv4Adapters != null) && (ipv4Adapters.Count > 0);
            // The radio buttons stay visible only when both lists have at least one adapter.
            bool listIPv6 = (ipv6Adapters != null) && (ipv6Adapters.Count > 0);

            // Save the IPv4 and IPv6 NIC data
            m_ipv4Data = ipv4Adapters;
            // These keep the caller's dictionaries rather than copies. A null argument leaves the
            // field null.
            m_ipv6Data = ipv6Adapters;

            // Perform all user interface initialization
            this.InitializeComponent();
            // Holds layout until ResumeLayout(true) below, so all the moves and resizes are
            // applied in one pass.
            this.SuspendLayout();

            // Set the window's title
            this.Text = title;

            // Determine which radio button is checked
            if (listIPv4)
            {
                // IPv4 wins when both lists have adapters. Otherwise IPv6 is checked, even if its
                // list is also empty.
                rbIPv4.Checked = true;
                rbIPv6.Checked = false;
            }
            else
            {
                // Checking rbIPv6 raises CheckedChanged, so the list may already be rebuilt before
                // the explicit call below.
                rbIPv6.Checked = true;
                rbIPv4.Checked = false;
            }

            // Set all list data -- depends on the rbIP* radio buttons being initialized
            this.SetSelectedNICList();

            // We'll need to change the layout based on the appearance
            // of the user's hint, which we don't control.

            // Save off controls' original locations
            Point userHintLocation = this.lblUserHint.Location;
            Point nicLocation = this.lblNIC.Location;
            // Height to remove when the radio buttons are hidden. For example, rbIPv4 at Y 100 and
            // OK at Y 130 take away 30 pixels.
            int radioButtonVerticalOffset = this.btnOK.Location.Y - rbIPv4.Location.Y;

            // If no user's hint, hide it and move everything else up
            if (String.IsNullOrEmpty(userHint))
            {
                // With no hint, everything below moves up by the hint's slot. For example, hint at
                // Y 12 and NIC label at Y 60 shift the controls up by 48.
                this.lblUserHint.Visible = false;

                // Find out how much the original user's hint occupied
                int moveBy = nicLocation.Y - userHintLocation.Y;

                // Hide the user's hint label, raise other controls by this height
                this.lblNIC.Location = new Point(nicLocation.X, nicLocation.Y - moveBy);
                this.cbAdapter.Location = new Point(this.cbAdapter.Location.X, this.cbAdapter.Location.Y - moveBy);
                this.rbIPv4.Location = new Point(this.rbIPv4.Location.X, this.rbIPv4.Location.Y - moveBy);
                this.rbIPv6.Location = new Point(this.rbIPv6.Location.X, this.rbIPv6.Location.Y - moveBy);

                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - moveBy);
            }
            else
            {
                // The width is pinned at 504 by the designer's minimum and maximum sizes, so any
                // size change from the new text shows up as height.
                Size originalHintSize = this.lblUserHint.Size;

                // Get the NIC selection string
                this.lblUserHint.Text = userHint;

                // Find out how much the new stuff occupied
                int moveBy = this.lblUserHint.Size.Height - originalHintSize.Height;

                // Move other controls by this height
                if (moveBy != 0)
                {
                    // moveBy is negative when the new hint is shorter than the designer text, and
                    // the controls then move up. A hint growing from 26 to 52 pixels moves them
                    // down 26.
                    this.lblNIC.Location = new Point(nicLocation.X, nicLocation.Y + moveBy);
                    this.cbAdapter.Location = new Point(this.cbAdapter.Location.X, this.cbAdapter.Location.Y + moveBy);
                    this.rbIPv4.Location = new Point(this.rbIPv4.Location.X, this.rbIPv4.Location.Y + moveBy);
                    this.rbIPv6.Location = new Point(this.rbIPv6.Location.X, this.rbIPv6.Location.Y + moveBy);

                    this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + moveBy);
                }
            }

            if (!(listIPv4 && listIPv6))
            {
                // If only one of the types has any members to add, hide the radio buttons
                this.rbIPv4.Visible = false;
                this.rbIPv6.Visible = false;

                // And also move the window up...
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - radioButtonVerticalOffset);
            }

            this.ResumeLayout(true);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        /// <value>The selected index.</value>
        public int SelectedIndex
        {
            // Gets the selected NIC interface
            get { return (int)cbAdapter.SelectedValue; }
            // Sets the selected NIC interface
            set
            {
                // Matched against InterfaceIndex values, not list positions. An index missing from
                // the current list leaves SelectedIndex at -1.
                cbAdapter.SelectedValue = value;
                
                //If the selected value is not valid, just select the first item (BDB-557)
                if (cbAdapter.SelectedIndex < 0 && cbAdapter.Items.Count > 0)
                {
                    cbAdapter.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Determines the state of the IPv4/IPv6 radio buttons.
        /// </summary>
        public bool UseIPv6
        {
            get
            {
                return rbIPv6.Checked;
            }

            set
            {
                rbIPv4.Checked = !value;
                rbIPv6.Checked = value;

                // Rebuilds the list and reselects the first entry even when neither Checked value
                // changed and no event was raised.
                this.SetSelectedNICList();
            }
        }
        #endregion

        #region Methods + Events

        /// <summary>
        /// Both radio buttons share this handler, so one switch raises it twice and the list is
        /// rebuilt twice.
        /// </summary>
        void OnIPVersionChanged(object sender, EventArgs e)
        {
            this.SetSelectedNICList();
        }

        private void SetSelectedNICList()
        {
            // A fresh List is bound each time, in the dictionary's enumeration order. Rebinding
            // resets the selection.
            Dictionary<int, InterfaceData> data = rbIPv4.Checked ? m_ipv4Data : m_ipv6Data;
            this.cbAdapter.DataSource = (data != null) ? new List<InterfaceData>(data.Values) : new List<InterfaceData>();
            // Any earlier SelectedIndex is discarded whenever the list is rebuilt, so set it after
            // choosing the IP version.
            if (this.cbAdapter.Items.Count > 0)
            {
                this.cbAdapter.SelectedIndex = 0;
            }
        }
        #endregion
    };
    #endregion
}
