namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.Business.Services;
    #endregion

    /// <summary> Device Sample Rate Settings Control Class: picks one of the supported sample rates. </summary>
    public class DeviceSampleRateSettings : BaseDeviceOverviewControl
    {
        #region Member Variables

        private Label lblSampleRate;
        private ComboBox cmbSampleRate;

        /// <summary> Set while the list is filled from the device, so that filling is no user change. </summary>
        private bool m_updating;

        #endregion

        #region Construction

        /// <summary> A new sample rate takes effect after a reboot of the device. </summary>
        public DeviceSampleRateSettings() :
            base(true)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblSampleRate = new Label();
            this.cmbSampleRate = new ComboBox();
            this.SuspendLayout();

            this.lblSampleRate.AutoSize = true;
            this.lblSampleRate.Location = new Point(3, 3);
            this.lblSampleRate.Name = "lblSampleRate";
            this.lblSampleRate.Text = "Sample rate";

            this.cmbSampleRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSampleRate.Location = new Point(3, 22);
            this.cmbSampleRate.Name = "cmbSampleRate";
            this.cmbSampleRate.Size = new Size(120, 21);
            this.cmbSampleRate.SelectedIndexChanged += new EventHandler(this.cmbSampleRate_SelectedIndexChanged);

            this.Controls.Add(this.lblSampleRate);
            this.Controls.Add(this.cmbSampleRate);
            this.Name = "DeviceSampleRateSettings";
            this.Size = new Size(127, 75);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region GUI Update

        /// <summary> Shows the supported sample rates with the current one selected. </summary>
        internal override void UpdateControlData()
        {
            if (m_selectedDevice == null)
            {
                return;
            }

            // A device without sample rate information (Dante only) has nothing to change here.
            if (m_selectedDevice.SupportedSampleRates.Count == 0)
            {
                DisableControl();
                return;
            }

            // A pending choice of the user is not overwritten.
            if (!Dirty)
            {
                m_updating = true;
                this.cmbSampleRate.Items.Clear();
                foreach (string sampleRate in m_selectedDevice.SupportedSampleRates)
                {
                    this.cmbSampleRate.Items.Add(sampleRate);
                }
                this.cmbSampleRate.SelectedItem = m_selectedDevice.SampleRate;
                m_updating = false;
            }

            this.cmbSampleRate.Enabled = !Locked;
        }

        #endregion

        #region Event Handlers

        /// <summary> Saves the selected sample rate to the device. </summary>
        internal override bool SaveToDevice()
        {
            bool changeSampleRateResult = true;

            if (Dirty && m_selectedDevice != null && this.cmbSampleRate.SelectedItem != null)
            {
                changeSampleRateResult = DeviceManager.Instance.ChangeDeviceSampleRate(m_selectedDevice.DeviceReference, (string)this.cmbSampleRate.SelectedItem);

                // A failed change stays pending.
                Dirty = !changeSampleRateResult;
            }

            return changeSampleRateResult;
        }

        private void cmbSampleRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_updating && m_selectedDevice != null)
            {
                Dirty = !string.Equals(m_selectedDevice.SampleRate, this.cmbSampleRate.SelectedItem as string);
            }
        }

        #endregion

        #region Enable/Disable

        internal override void DisableControl()
        {
            m_updating = true;
            this.cmbSampleRate.Items.Clear();
            m_updating = false;
            this.lblSampleRate.Enabled = false;
            this.Enabled = false;
        }

        internal override void EnableControl()
        {
            this.lblSampleRate.Enabled = true;
            this.Enabled = true;
        }

        /// <summary> True if the selected device has a sample rate to change. </summary>
        internal bool CanChangeSettings()
        {
            // Mirrors the last EnableControl/DisableControl, as in the IP settings control.
            return this.lblSampleRate.Enabled;
        }

        #endregion
    }
}
