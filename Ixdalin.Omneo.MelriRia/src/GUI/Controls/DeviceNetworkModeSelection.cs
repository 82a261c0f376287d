/*
 * Shows one radio button per network mode the selected device supports, checks the device's
 * current mode, and writes the user's choice back through DeviceManager. The base class hands in
 * the device and calls EnableControl and then UpdateControlData. UpdateControlData rebuilds the
 * buttons only when the mode list changes. The m_updating flag separates checks made in code from
 * user clicks, so only a click can set Dirty, and SaveToDevice clears Dirty once the device
 * accepts the mode.
 */
namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.Business.Services;
    using Ixdalin.Omneo.MelriRia.Domain.Enums;
    using Ixdalin.Omneo.MelriRia.Properties;
    #endregion

    /// <summary> Device Network Mode Selection Control Class: one radio button per supported network mode. </summary>
    public class DeviceNetworkModeSelection : BaseDeviceOverviewControl
    {
        #region Member Variables

        private Label lblNetworkMode;
        private FlowLayoutPanel pnlNetworkModes;

        /// <summary> Set while the buttons are set from the device, so that this is no user change. </summary>
        private bool m_updating;

        #endregion

        #region Construction

        /// <summary> A new network mode takes effect after a reboot of the device. </summary>
        public DeviceNetworkModeSelection() :
            base(true)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds only the label and the empty top-down flow panel; the radio buttons are added at
        /// run time by UpdateControlData.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNetworkMode = new Label();
            this.pnlNetworkModes = new FlowLayoutPanel();
            this.SuspendLayout();

            this.lblNetworkMode.AutoSize = true;
            this.lblNetworkMode.Location = new Point(3, 3);
            this.lblNetworkMode.Name = "lblNetworkMode";
            this.lblNetworkMode.Text = "Network mode";

            this.pnlNetworkModes.FlowDirection = FlowDirection.TopDown;
            this.pnlNetworkModes.Location = new Point(3, 22);
            this.pnlNetworkModes.Name = "pnlNetworkModes";
            this.pnlNetworkModes.Size = new Size(224, 290);

            this.Controls.Add(this.lblNetworkMode);
            this.Controls.Add(this.pnlNetworkModes);
            this.Name = "DeviceNetworkModeSelection";
            this.Size = new Size(230, 315);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region GUI Update

        /// <summary> Shows the supported network modes with the current one checked. </summary>
        internal override void UpdateControlData()
        {
            // With no device selected there is nothing to show, so the buttons are left as they
            // are.
            if (m_selectedDevice == null)
            {
                return;
            }

            List<DeviceNetworkModeEnum> modes = m_selectedDevice.SupportedDeviceNetworkModes;
            // A device without network modes is disabled again right after the base EnableControl;
            // DisableControl also removes the buttons and disables the label, so CanChangeSettings
            // then returns false.
            if (modes.Count == 0)
            {
                DisableControl();
                return;
            }

            // A pending choice of the user is not overwritten.
            if (!Dirty)
            {
                // Set before any Checked change below, so rbMode_CheckedChanged ignores those
                // changes and Dirty stays false.
                m_updating = true;
                // Compares the mode list in order with the Tags of the existing buttons:
                // [RapidSpanningTree, GlitchFreeAudio] against the same two buttons skips the
                // rebuild, while a different order or count clears the buttons and recreates them.
                if (!modes.SequenceEqual(this.pnlNetworkModes.Controls.OfType<RadioButton>().Select(x => (DeviceNetworkModeEnum)x.Tag)))
                {
                    this.pnlNetworkModes.Controls.Clear();
                    foreach (DeviceNetworkModeEnum mode in modes)
                    {
                        RadioButton rbMode = new RadioButton();
                        rbMode.Tag = mode;
                        rbMode.Text = GetModeText(mode);
                        rbMode.Image = GetModeImage(mode);
                        rbMode.ImageAlign = ContentAlignment.MiddleLeft;
                        rbMode.TextImageRelation = TextImageRelation.ImageBeforeText;
                        rbMode.AutoSize = true;
                        rbMode.CheckedChanged += new EventHandler(this.rbMode_CheckedChanged);
                        this.pnlNetworkModes.Controls.Add(rbMode);
                    }
                }
                foreach (RadioButton rbMode in this.pnlNetworkModes.Controls.OfType<RadioButton>())
                {
                    // Checks only the button whose Tag equals the current mode; if the current
                    // mode is not in the list, no button is checked and SaveToDevice finds nothing
                    // to send.
                    rbMode.Checked = m_selectedDevice.CurrentNetworkMode == (DeviceNetworkModeEnum)rbMode.Tag;
                }
                m_updating = false;
            }

            // Runs even while Dirty, so locking disables the buttons but keeps a pending choice
            // visible.
            this.pnlNetworkModes.Enabled = !Locked;
        }

        private static string GetModeText(DeviceNetworkModeEnum mode)
        {
            switch (mode)
            {
                case DeviceNetworkModeEnum.Transparent:
                    return "Transparent clock";
                case DeviceNetworkModeEnum.RapidSpanningTree:
                    return "Rapid spanning tree";
                case DeviceNetworkModeEnum.GlitchFreeAudio:
                    return "Glitch free audio";
                default:
                    return "Daisy chain";
            }
        }

        private static Image GetModeImage(DeviceNetworkModeEnum mode)
        {
            // Modes without their own picture, Transparent among them, use the daisy chain image.
            switch (mode)
            {
                case DeviceNetworkModeEnum.RapidSpanningTree:
                    return Resources.network_rstp;
                case DeviceNetworkModeEnum.GlitchFreeAudio:
                    return Resources.network_glitch_free;
                default:
                    return Resources.network_daisy_chain;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary> Saves the checked network mode to the device. </summary>
        internal override bool SaveToDevice()
        {
            bool changeNetworkModeResult = true;
            RadioButton rbMode = this.pnlNetworkModes.Controls.OfType<RadioButton>().FirstOrDefault(x => x.Checked);

            // Without a pending change, a device or a checked button, nothing is sent and true is
            // returned.
            if (Dirty && m_selectedDevice != null && rbMode != null)
            {
                // The result decides both the return value and whether Dirty is cleared; clearing
                // it raises SettingChanged through the base setter.
                changeNetworkModeResult = DeviceManager.Instance.ChangeDeviceNetworkMode(m_selectedDevice.DeviceReference, (DeviceNetworkModeEnum)rbMode.Tag);

                // A failed change stays pending.
                Dirty = !changeNetworkModeResult;
            }

            return changeNetworkModeResult;
        }

        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbMode = sender as RadioButton;
            // Checking one button unchecks the previous one, and both buttons raise this event;
            // only the newly checked one is used.
            if (!m_updating && m_selectedDevice != null && rbMode != null && rbMode.Checked)
            {
                // With current mode GlitchFreeAudio, picking RapidSpanningTree sets Dirty, and
                // picking GlitchFreeAudio again clears it.
                Dirty = m_selectedDevice.CurrentNetworkMode != (DeviceNetworkModeEnum)rbMode.Tag;
            }
        }

        #endregion

        #region Enable/Disable

        internal override void DisableControl()
        {
            // With the buttons removed, the next UpdateControlData with a non-empty mode list
            // always rebuilds them, because an empty button list never matches it.
            this.pnlNetworkModes.Controls.Clear();
            this.lblNetworkMode.Enabled = false;
            this.Enabled = false;
        }

        internal override void EnableControl()
        {
            this.lblNetworkMode.Enabled = true;
            this.Enabled = true;
        }

        /// <summary> True if the selected device has a network mode to change. </summary>
        internal bool CanChangeSettings()
        {
            // Mirrors the last EnableControl/DisableControl, as in the IP settings control.
            return this.lblNetworkMode.Enabled;
        }

        #endregion
    }
}
