/*
 * Shows and edits the IP settings of the selected device, with one IpNetworkInterface panel on
 * each of two tabs (primary and secondary). A device selection sets a flag, so the next
 * UpdateControlData runs a one-time setup of enabled state and tabs; later refreshes only forward
 * to the panels, and are skipped entirely while unsaved edits exist. Each panel raises
 * SettingChanged, which this control folds into its own Dirty flag. SaveToDevice gathers each
 * panel's settings and sends them in one DeviceManager call, clearing Dirty only on success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    /// <summary>
    /// This control is in charge of IP settings.
    /// </summary>
    public class IpSettingsControl : BaseDeviceOverviewControl
    {
        /// <summary>
        /// Starts true, so the first refresh after construction runs the same setup as a fresh
        /// device selection.
        /// </summary>
        private bool m_newDeviceSelected = true;

        #region Constructor

        public IpSettingsControl() : base(true /* group box */)
        {
            InitializeComponent();

            ipNetworkInterfacePrimary.Initialize(NetworkInterfaces.Primary);
            ipNetworkInterfaceSecondary.Initialize(NetworkInterfaces.Secondary);

            // Both panels share one handler, so this control's Dirty tracks edits on either
            // interface.
            ipNetworkInterfacePrimary.SettingChanged += OnIpNetworkInterfacePrimaryAndSecondarySettingChanged;
            ipNetworkInterfaceSecondary.SettingChanged += OnIpNetworkInterfacePrimaryAndSecondarySettingChanged;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Update the control.
        /// </summary>
        internal override void UpdateControlData()
        {
            // No selected device, disable
            if (m_selectedDevice == null)
            {
                DisableControl();
            }
            else
            {
                // With unsaved edits the refresh returns here, so device data never overwrites
                // what the user typed. This also postpones the tab setup below until the edits are
                // saved.
                if (Dirty)
                {
                    return;
                }

                if (m_selectedDevice.NetworkInterfaces == null || m_selectedDevice.NetworkInterfaces.Count == 0)
                {
                    DisableControl();
                }
                else
                {
                    // Only the first refresh after a selection resets the enabled state and the
                    // selected tab; later refreshes leave the user's tab choice alone. With one
                    // interface the secondary page is disabled; with two it follows Locked; with
                    // more than two it keeps what EnableControl set.
                    if (m_newDeviceSelected)
                    {
                        EnableControl();
                        m_newDeviceSelected = false;

                        tbcInterfaces.SelectedTab = tpPrimary;
                        if (m_selectedDevice.NetworkInterfaces.Count == 1)
                        {
                            tpSecondary.Enabled = false;
                        }
                        else if (m_selectedDevice.NetworkInterfaces.Count == 2)
                        {
                            tpSecondary.Enabled = !Locked;
                        }
                    }
                }

                // Also reached after DisableControl for an empty or null interface list, so the
                // panels still refresh while disabled.
                ipNetworkInterfacePrimary.UpdateControlData();
                ipNetworkInterfaceSecondary.UpdateControlData();
            }
        }

        /// <summary>
        /// Save the changes to device if is dirty.
        /// </summary>
        /// <returns>True if handle save succeeds, false if handle save fails.</returns>
        internal override bool SaveToDevice()
        {
            // Having nothing to save, or no selected device, counts as success.
            bool saveResult = true;

            if (Dirty && m_selectedDevice != null)
            {
                // A panel that returns null settings is left out, so the list sent holds zero, one
                // or two entries.
                List<DeviceNetworkInterfaceModel> newNetworkInterfaceSettings = new List<DeviceNetworkInterfaceModel>(2);

                DeviceNetworkInterfaceModel primaryNetworkSetting = ipNetworkInterfacePrimary.GetNetworkSettings();
                if (primaryNetworkSetting != null)
                {
                    newNetworkInterfaceSettings.Add(primaryNetworkSetting);
                }

                DeviceNetworkInterfaceModel secondaryNetworkSetting = ipNetworkInterfaceSecondary.GetNetworkSettings();
                if (secondaryNetworkSetting != null)
                {
                    newNetworkInterfaceSettings.Add(secondaryNetworkSetting);
                }

                saveResult = DeviceManager.Instance.ChangeDeviceIpSettings(
                    m_selectedDevice.DeviceReference, newNetworkInterfaceSettings);

                // A failed save keeps Dirty set, so the user's edits survive and UpdateControlData
                // keeps skipping its refresh.
                Dirty = !saveResult;
            }

            return saveResult;
        }

        /// <summary>
        /// Enable the control.
        /// </summary>
        internal override void EnableControl()
        {
            lblNetworkInterfaces.Enabled = true;
            tbcInterfaces.Enabled = true;

            // When Locked, the label and tab control stay enabled but the pages do not, so the
            // user can switch tabs but not edit.
            tpPrimary.Enabled = !Locked;
            tpSecondary.Enabled = !Locked;

            ipNetworkInterfacePrimary.EnableControl();
            ipNetworkInterfaceSecondary.EnableControl();
        }

        /// <summary>
        /// Disable the control.
        /// </summary>
        internal override void DisableControl()
        {
            // The tab control itself stays enabled here; only its pages and the panels are
            // disabled.
            lblNetworkInterfaces.Enabled = false;

            tpPrimary.Enabled = false;
            tpSecondary.Enabled = false;

            ipNetworkInterfacePrimary.DisableControl();
            ipNetworkInterfaceSecondary.DisableControl();
        }

        /// <summary>
        /// Device selection changed.
        /// </summary>
        internal override void DeviceSelectionChanged(DeviceViewModel selectedDevice, bool bLocked)
        {
            // Set flag so that when device record changes it is refreshed
            m_newDeviceSelected = true;

            base.DeviceSelectionChanged(selectedDevice, bLocked);

            ipNetworkInterfacePrimary.DeviceSelectionChanged(selectedDevice, bLocked);
            ipNetworkInterfaceSecondary.DeviceSelectionChanged(selectedDevice, bLocked);
        }

        /// <summary>
        /// Validates the IP settings.
        /// </summary>
        /// <returns><c>true</c> if all data is valid and changes can be made, otherwise <c>false</c>.</returns>
        internal bool ValidateSettings()
        {
            // Short-circuits, so the secondary panel is not validated while the primary one fails.
            return ipNetworkInterfacePrimary.ValidateSettings() && ipNetworkInterfaceSecondary.ValidateSettings();
        }

        /// <summary>
        /// Checks if the user can change any settings that the BaseDeviceOverviewControl access.
        /// </summary>
        /// <returns><c>true</c> if every base control setting can be changed, otherwise <c>false</c>.</returns>
        internal bool CanChangeSettings()
        {
            // Enable and DisableControl set this label's state, so it stands in for whether the
            // control is enabled; Locked does not change it.
            return lblNetworkInterfaces.Enabled;
        }

        #endregion
        #region Private event handlers

        /// <summary>
        /// IP Settings on one of the panels changed.
        /// </summary>
        /// <remarks>This is used by the internal controls to handle the dirty bit.</remarks>
        private void OnIpNetworkInterfacePrimaryAndSecondarySettingChanged(object sender, EventArgs e)
        {
            // Recomputed from both panels rather than set to true, so Dirty clears only once
            // neither panel holds edits.
            Dirty = ipNetworkInterfacePrimary.Dirty || ipNetworkInterfaceSecondary.Dirty;
        }

        /// <summary>
        /// Check if values are valid when moving from one tab to the other.
        /// </summary>
        private void OnTbcInterfacesSelectedIndexChanged(System.Object sender, EventArgs e)
        {
            // Index 1 means the user moved to the secondary tab, so the primary tab they left is
            // validated; otherwise the secondary one is. A failure selects the left tab again,
            // which raises this event once more. For example, forcing the selection back to
            // primary runs the else branch, which validates the secondary panel.
            if (1 == tbcInterfaces.SelectedIndex)
            {
                if (!ipNetworkInterfacePrimary.ValidateSettings())
                {
                    tbcInterfaces.SelectedTab = tpPrimary;
                    return;
                }
            }
            else
            {
                if (!ipNetworkInterfaceSecondary.ValidateSettings())
                {
                    tbcInterfaces.SelectedTab = tpSecondary;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIpSettingsTitle = new System.Windows.Forms.Label();
            this.lblNetworkInterfaces = new System.Windows.Forms.Label();
            this.tbcInterfaces = new System.Windows.Forms.TabControl();
            this.tpPrimary = new System.Windows.Forms.TabPage();
            this.ipNetworkInterfacePrimary = new Ixdalin.Omneo.MelriRia.GUI.Controls.IpNetworkInterface();
            this.tpSecondary = new System.Windows.Forms.TabPage();
            this.ipNetworkInterfaceSecondary = new Ixdalin.Omneo.MelriRia.GUI.Controls.IpNetworkInterface();
            this.tbcInterfaces.SuspendLayout();
            this.tpPrimary.SuspendLayout();
            this.tpSecondary.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIpSettingsTitle
            // 
            this.lblIpSettingsTitle.AutoSize = true;
            this.lblIpSettingsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblIpSettingsTitle.Location = new System.Drawing.Point(10, 10);
            this.lblIpSettingsTitle.Name = "lblIpSettingsTitle";
            this.lblIpSettingsTitle.Size = new System.Drawing.Size(84, 17);
            this.lblIpSettingsTitle.TabIndex = 0;
            this.lblIpSettingsTitle.Text = "IP settings";
            // 
            // lblNetworkInterfaces
            // 
            this.lblNetworkInterfaces.AutoSize = true;
            this.lblNetworkInterfaces.Location = new System.Drawing.Point(10, 35);
            this.lblNetworkInterfaces.Name = "lblNetworkInterfaces";
            this.lblNetworkInterfaces.Size = new System.Drawing.Size(91, 13);
            this.lblNetworkInterfaces.TabIndex = 1;
            this.lblNetworkInterfaces.Text = "Network interface";
            // 
            // tbcInterfaces
            // 
            this.tbcInterfaces.Controls.Add(this.tpPrimary);
            this.tbcInterfaces.Controls.Add(this.tpSecondary);
            this.tbcInterfaces.Location = new System.Drawing.Point(4, 51);
            this.tbcInterfaces.Name = "tbcInterfaces";
            this.tbcInterfaces.SelectedIndex = 0;
            this.tbcInterfaces.Size = new System.Drawing.Size(200, 306);
            this.tbcInterfaces.TabIndex = 2;
            this.tbcInterfaces.SelectedIndexChanged += new System.EventHandler(this.OnTbcInterfacesSelectedIndexChanged);
            // 
            // tpPrimary
            // 
            this.tpPrimary.Controls.Add(this.ipNetworkInterfacePrimary);
            this.tpPrimary.Location = new System.Drawing.Point(4, 22);
            this.tpPrimary.Name = "tpPrimary";
            this.tpPrimary.Padding = new System.Windows.Forms.Padding(3);
            this.tpPrimary.Size = new System.Drawing.Size(192, 280);
            this.tpPrimary.TabIndex = 0;
            this.tpPrimary.Text = "Primary";
            this.tpPrimary.UseVisualStyleBackColor = true;
            // 
            // ipNetworkInterfacePrimary
            // 
            this.ipNetworkInterfacePrimary.Location = new System.Drawing.Point(0, 0);
            this.ipNetworkInterfacePrimary.Name = "ipNetworkInterfacePrimary";
            this.ipNetworkInterfacePrimary.Size = new System.Drawing.Size(188, 279);
            this.ipNetworkInterfacePrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ipNetworkInterfacePrimary.TabIndex = 0;
            // 
            // tpSecondary
            // 
            this.tpSecondary.Controls.Add(this.ipNetworkInterfaceSecondary);
            this.tpSecondary.Location = new System.Drawing.Point(4, 22);
            this.tpSecondary.Name = "tpSecondary";
            this.tpSecondary.Padding = new System.Windows.Forms.Padding(3);
            this.tpSecondary.Size = new System.Drawing.Size(192, 280);
            this.tpSecondary.TabIndex = 1;
            this.tpSecondary.Text = "Secondary";
            this.tpSecondary.UseVisualStyleBackColor = true;
            // 
            // ipNetworkInterfaceSecondary
            // 
            this.ipNetworkInterfaceSecondary.Location = new System.Drawing.Point(0, 0);
            this.ipNetworkInterfaceSecondary.Name = "ipNetworkInterfaceSecondary";
            this.ipNetworkInterfaceSecondary.Size = new System.Drawing.Size(188, 279);
            this.ipNetworkInterfaceSecondary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ipNetworkInterfaceSecondary.TabIndex = 0;
            // 
            // IpSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbcInterfaces);
            this.Controls.Add(this.lblNetworkInterfaces);
            this.Controls.Add(this.lblIpSettingsTitle);
            this.Name = "IpSettingsControl";
            this.Size = new System.Drawing.Size(207, 360);
            this.tbcInterfaces.ResumeLayout(false);
            this.tpPrimary.ResumeLayout(false);
            this.tpSecondary.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblIpSettingsTitle;
        private System.Windows.Forms.Label lblNetworkInterfaces;
        private System.Windows.Forms.TabControl tbcInterfaces;
        private System.Windows.Forms.TabPage tpPrimary;
        private System.Windows.Forms.TabPage tpSecondary;
        private IpNetworkInterface ipNetworkInterfacePrimary;
        private IpNetworkInterface ipNetworkInterfaceSecondary;

        #endregion
    }
}
