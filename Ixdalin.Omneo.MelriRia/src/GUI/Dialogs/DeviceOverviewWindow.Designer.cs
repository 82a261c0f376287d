#region Using Directives

using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    partial class DeviceOverviewWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceOverviewWindow));
			this.deviceListview = new System.Windows.Forms.ListView();
			this.Devices = new System.Windows.Forms.ColumnHeader();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnSaveToDevice = new System.Windows.Forms.Button();
			this.btnRebootDevice = new System.Windows.Forms.Button();
			this.lblNoDevicesFound = new System.Windows.Forms.Label();
			this.pbLocked = new System.Windows.Forms.PictureBox();
			this.pbDanteOnly = new System.Windows.Forms.PictureBox();
			this.deviceNameSettings = new Ixdalin.Omneo.MelriRia.GUI.Controls.DeviceNameSettings();
			this.deviceSampleRateSettings = new Ixdalin.Omneo.MelriRia.GUI.Controls.DeviceSampleRateSettings();
			this.deviceNetworkModeSelection = new Ixdalin.Omneo.MelriRia.GUI.Controls.DeviceNetworkModeSelection();
			this.deviceLatencySettings = new Ixdalin.Omneo.MelriRia.GUI.Controls.DeviceLatencySettings();
			this.ipSettingsControl = new Ixdalin.Omneo.MelriRia.GUI.Controls.IpSettingsControl();
			((System.ComponentModel.ISupportInitialize)(this.pbLocked)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDanteOnly)).BeginInit();
			this.SuspendLayout();
			// 
			// deviceListview
			// 
			this.deviceListview.Anchor = ( (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left))));
			this.deviceListview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.deviceListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Devices});
			this.deviceListview.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0)));
			this.deviceListview.HideSelection = false;
			this.deviceListview.Location = new System.Drawing.Point(4, 12);
			this.deviceListview.MultiSelect = false;
			this.deviceListview.Name = "deviceListview";
			this.deviceListview.Size = new System.Drawing.Size(270, 420);
			this.deviceListview.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.deviceListview.TabIndex = 0;
			this.deviceListview.UseCompatibleStateImageBehavior = false;
			this.deviceListview.View = System.Windows.Forms.View.Details;

			this.deviceListview.ColumnWidthChanging += OnDeviceListviewColumnWidthChanging;
			this.deviceListview.ItemSelectionChanged += OnDeviceListviewItemSelectionChanged;

			// 
			// Devices
			// 
			this.Devices.Text = "Devices";
			this.Devices.Width = 245;
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(680, 18);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 13);
			this.lblStatus.TabIndex = 11;
			this.lblStatus.Visible = false;
			// 
			// btnSaveToDevice
			// 
			this.btnSaveToDevice.Location = new System.Drawing.Point(305, 384);
			this.btnSaveToDevice.Name = "btnSaveToDevice";
			this.btnSaveToDevice.Size = new System.Drawing.Size(115, 49);
			this.btnSaveToDevice.TabIndex = 6;
            this.btnSaveToDevice.Text = "Save to Device";
			this.btnSaveToDevice.UseVisualStyleBackColor = true;
			this.btnSaveToDevice.Click += OnBtnSaveToDeviceClick;
			// 
			// btnRebootDevice
			// 
			this.btnRebootDevice.Location = new System.Drawing.Point(426, 384);
			this.btnRebootDevice.Name = "btnRebootDevice";
			this.btnRebootDevice.Size = new System.Drawing.Size(95, 49);
			this.btnRebootDevice.TabIndex = 7;
			this.btnRebootDevice.Text = "Reboot Device";
			this.btnRebootDevice.UseVisualStyleBackColor = true;
			this.btnRebootDevice.Click += OnBtnResetDeviceClick;
			// 
			// lblNoDevicesFound
			// 
			this.lblNoDevicesFound.Anchor = ( (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom));
			this.lblNoDevicesFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ( (System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
						, System.Drawing.GraphicsUnit.Point, ( (byte)(0)));
			this.lblNoDevicesFound.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblNoDevicesFound.Location = new System.Drawing.Point(36, 71);
			this.lblNoDevicesFound.Name = "lblNoDevicesFound";
			this.lblNoDevicesFound.Size = new System.Drawing.Size(223, 125);
			this.lblNoDevicesFound.TabIndex = 24;
			this.lblNoDevicesFound.Text = "There seem to be no connected audio devices...";
			// 
			// pbLocked
			// 
			this.pbLocked.Image = global::Ixdalin.Omneo.MelriRia.Properties.Resources.Locked;
			this.pbLocked.Location = new System.Drawing.Point(837, 3);
			this.pbLocked.Name = "pbLocked";
			this.pbLocked.Size = new System.Drawing.Size(62, 66);
			this.pbLocked.TabIndex = 25;
			this.pbLocked.TabStop = false;
			// 
			// pbDanteOnly
			// 
			this.pbDanteOnly.Image = global::Ixdalin.Omneo.MelriRia.Properties.Resources.DanteOnly;
			this.pbDanteOnly.Location = new System.Drawing.Point(280, 23);
			this.pbDanteOnly.Name = "pbDanteOnly";
			this.pbDanteOnly.Size = new System.Drawing.Size(19, 27);
			this.pbDanteOnly.TabIndex = 26;
			this.pbDanteOnly.TabStop = false;
			// 
			// deviceNameSettings
			// 
			this.deviceNameSettings.Location = new System.Drawing.Point(305, 18);
			this.deviceNameSettings.Name = "deviceNameSettings";
			this.deviceNameSettings.Size = new System.Drawing.Size(349, 27);
			this.deviceNameSettings.TabIndex = 1;
			// 
			// deviceSampleRateSettings
			// 
			this.deviceSampleRateSettings.AutoSize = true;
			this.deviceSampleRateSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.deviceSampleRateSettings.Location = new System.Drawing.Point(288, 53);
			this.deviceSampleRateSettings.Name = "deviceSampleRateSettings";
			this.deviceSampleRateSettings.Size = new System.Drawing.Size(127, 75);
			this.deviceSampleRateSettings.TabIndex = 2;
			// 
			// deviceNetworkModeSelection
			// 
			this.deviceNetworkModeSelection.AutoSize = true;
			this.deviceNetworkModeSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.deviceNetworkModeSelection.Location = new System.Drawing.Point(455, 53);
			this.deviceNetworkModeSelection.Name = "deviceNetworkModeSelection";
			this.deviceNetworkModeSelection.Size = new System.Drawing.Size(230, 315);
			this.deviceNetworkModeSelection.TabIndex = 4;
			// 
			// deviceLatencySettings
			// 
			this.deviceLatencySettings.AutoSize = true;
			this.deviceLatencySettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.deviceLatencySettings.Location = new System.Drawing.Point(288, 136);
			this.deviceLatencySettings.Name = "deviceLatencySettings";
			this.deviceLatencySettings.Size = new System.Drawing.Size(149, 171);
			this.deviceLatencySettings.TabIndex = 3;
			// 
			// ipSettingsControl
			// 
			this.ipSettingsControl.AutoSize = true;
			this.ipSettingsControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ipSettingsControl.Location = new System.Drawing.Point(692, 53);
			this.ipSettingsControl.Name = "ipSettingsControl";
			this.ipSettingsControl.Size = new System.Drawing.Size(207, 360);
			this.ipSettingsControl.TabIndex = 5;
			// 
			// DeviceOverviewWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(904, 444);
			this.Controls.Add(this.pbDanteOnly);
			this.Controls.Add(this.pbLocked);
			this.Controls.Add(this.deviceNameSettings);
			this.Controls.Add(this.lblNoDevicesFound);
			this.Controls.Add(this.deviceSampleRateSettings);
			this.Controls.Add(this.deviceNetworkModeSelection);
			this.Controls.Add(this.deviceLatencySettings);
			this.Controls.Add(this.btnRebootDevice);
			this.Controls.Add(this.btnSaveToDevice);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.ipSettingsControl);
			this.Controls.Add(this.deviceListview);
			this.Icon = ( (Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(920, 2000);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(920, 482);
			this.Name = "DeviceOverviewWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Device Overview";
			this.FormClosing += OnDeviceOverviewWindowFormClosing;
			this.Click += OnDeviceOverviewWindowClick;
			((System.ComponentModel.ISupportInitialize)(this.pbLocked)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDanteOnly)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private ListView deviceListview;
        private Controls.IpSettingsControl ipSettingsControl;
        private Label lblStatus;
        private Button btnSaveToDevice;
        private Button btnRebootDevice;
        private Controls.DeviceLatencySettings deviceLatencySettings;
        private Controls.DeviceNetworkModeSelection deviceNetworkModeSelection;
        private Controls.DeviceSampleRateSettings deviceSampleRateSettings;
        private Label lblNoDevicesFound;
        private Controls.DeviceNameSettings deviceNameSettings;
		private ColumnHeader Devices;
		private PictureBox pbLocked;
		private PictureBox pbDanteOnly;
    }
}
