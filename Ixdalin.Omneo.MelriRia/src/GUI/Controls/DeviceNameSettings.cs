namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    using Ixdalin.Omneo.MelriRia.Business.Services;
    using System;
    using System.Windows.Forms;
    
    public partial class DeviceNameSettings : BaseDeviceOverviewControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DeviceNameSettings()
            :base(false)
        {
            InitializeComponent();
        }

        #region InternalMelriRiaLibrary
        /// <summary>
        /// Update the control data.
        /// </summary>
        internal override void UpdateControlData()
        {
            // Skipped while an edit is pending, so a refresh does not overwrite a name the user
            // has typed but not saved.
            if (m_selectedDevice != null && !Dirty)
            {
				// Setting Text raises TextChanged, which recomputes Dirty against the device name.
				txtbDeviceName.Text = m_selectedDevice.Name ;
				txtbDeviceName.Enabled = m_selectedDevice.CanSetLatency && !Locked;
            }
        }

        /// <summary>
        /// Save the edited device name to the device.
        /// </summary>
        /// <returns>True if action succeeds, False otherwise.</returns>
        internal override bool SaveToDevice()
        {
            bool deviceNameActionResult = true;

            if (Dirty && m_selectedDevice != null)
            {
                deviceNameActionResult = DeviceManager.Instance.ChangeDeviceName(m_selectedDevice.DeviceReference, txtbDeviceName.Text);
                // Dirty is cleared only when the rename succeeds, so a failed rename stays
                // pending.
                Dirty = !deviceNameActionResult;
            }
            return deviceNameActionResult;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Event handler. Called by txtbDeviceName for mouse hover events. Indicates to the user they can click on the text
        /// box to edit the device label.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void txtbDeviceName_MouseHover(object sender, EventArgs e)
        {
            // The border is drawn around the whole control, not just the text box.
            imgEditIcon.Visible = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Event handler. Called by txtbDeviceName for enter events. Indicates to the user they can edit the device label.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void txtbDeviceName_Enter(object sender, EventArgs e)
        {
            imgEditIcon.Visible = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Event handler. Called by txtbDeviceName for leave events. Hides editing indication and restores text box controls.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void txtbDeviceName_Leave(object sender, EventArgs e)
        {
            imgEditIcon.Visible = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        /// <summary>
        /// Event handler. Called by txtbDeviceName for mouse leave events. Restores text box controls if the text box does
        /// not have focus.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void txtbDeviceName_MouseLeave(object sender, EventArgs e)
        {
            // While the text box has focus the indicator stays, and Leave hides it later.
            if (!txtbDeviceName.Focused)
            {
                this.BorderStyle = System.Windows.Forms.BorderStyle.None;
                imgEditIcon.Visible = false;
            }
        }

        /// <summary>
        /// Disable the control.
        /// </summary>
        internal override void DisableControl()
        {
            // Unlike EnableControl, this also clears the displayed name.
            txtbDeviceName.Text = string.Empty;
            Dirty = false;
            this.Enabled = false;
        }

        internal override void EnableControl()
        {
            // Not as harsh disabling as the "Disable" above
            this.Enabled = true;
        }

        /// <summary>   Event handler. Called by txtbDeviceName for text changed events. </summary>
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Event information. </param>
        private void txtbDeviceName_TextChanged(object sender, EventArgs e)
        {
            // Dirty is true only while the text differs from the device's name, so typing the
            // original back clears it.
            this.Dirty = m_selectedDevice != null && m_selectedDevice.Name != txtbDeviceName.Text;
        }

        #endregion

        /// <summary>
        /// Event handler. Called by txtbDeviceName for key press events.
        /// Moves keyboard focus to the next control if the Enter key is pressed.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event information.</param>
        private void txtbDeviceName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives in KeyPress as a carriage return.
            if (e.KeyChar == '\r')
            {
                // This moves focus forward among tab stops, wrapping around if needed. Leaving the
                // text box raises Leave, which hides the edit indicator.
                Parent.SelectNextControl(this, true, true, true, true);
            }
        }


        /// <summary>   Query if this object has focus. </summary>
        /// <returns>   true if focus, false if not. </returns>
        public bool HasFocus()
        {
            return txtbDeviceName.Focused;
        }        
    }
}
