namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    #region Using Directives

    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.Business.Services;
    #endregion

    /// <summary> Device Latency Settings Control Class. </summary>
    public partial class DeviceLatencySettings : BaseDeviceOverviewControl
    {
        #region Member Variables

        /// <summary> The current latency. </summary>
        private int m_currentLatency;

        #endregion

        #region Construction

        /// <summary>
        /// DeviceLatencySettings class constructor method. Sets up the radio buttons, each
        /// capturing one of the valid audio path latencies (1, 2, 5, 10 or 20 ms).
        /// </summary>
        public DeviceLatencySettings() :
            base(false)
        {
            // Tags are set after InitializeComponent, which creates the buttons. SaveToDevice and
            // rbLatency_Click read each tag as a whole number of milliseconds.
            this.InitializeComponent();

            // Fill tags using latency in ms
            this.rbLatency1ms.Tag = 1;
            this.rbLatency2ms.Tag = 2;
            this.rbLatency5ms.Tag = 5;
            this.rbLatency10ms.Tag = 10;
            this.rbLatency20ms.Tag = 20;
        }

        #endregion

        #region GUI Update
        /// <summary>   Update control data. </summary>
        internal override void UpdateControlData()
        {
            // Guard against uninitialised control
            if (m_selectedDevice == null)
            {
                return;
            }

            // Divides the device value by 1000 to get whole milliseconds. Integer division
            // truncates, e.g. 10000 gives 10 and 1500 gives 1.
            this.m_currentLatency = m_selectedDevice.RxLatency / 1000;
            this.lblActualLatency.Text = this.m_currentLatency.ToString() + "ms";

            // The cast truncates too, so any maximum below 1000 gives 0 and leaves every option
            // disabled.
            int maxLatency = (int)(m_selectedDevice.MaxRxLatency / 1000);

            // The 1 ms latency is supported if the device is not using 2 Tx/Rx flows and its max latency config is
            // supporting this
            bool twoFlowSet = m_selectedDevice.MaxRxFlows == 2 && m_selectedDevice.MaxTxFlows == 2;
            // 1 ms is offered only when the device does not have exactly two Rx and two Tx flows.
            rbLatency1ms.Enabled = !twoFlowSet && (maxLatency >= 1);

            rbLatency2ms.Enabled = (maxLatency >= 2);
            rbLatency5ms.Enabled = (maxLatency >= 5);
            rbLatency10ms.Enabled = (maxLatency >= 10);
            rbLatency20ms.Enabled = (maxLatency >= 20);

            // The check state is refreshed only while nothing is pending, so a refresh does not
            // overwrite the user's unsaved choice.
            if (!Dirty)
            {
                switch (this.m_currentLatency)
                {
                    case 1:
                        this.rbLatency1ms.Checked = true;
                        break;

                    case 2:
                        this.rbLatency2ms.Checked = true;
                        break;

                    case 5:
                        this.rbLatency5ms.Checked = true;
                        break;

                    case 10:
                        this.rbLatency10ms.Checked = true;
                        break;

                    case 20:
                        this.rbLatency20ms.Checked = true;
                        break;

                    // If the device latency is not one of the five options, no button is checked.
                    default:
                        this.rbLatency1ms.Checked = false;
                        this.rbLatency2ms.Checked = false;
                        this.rbLatency5ms.Checked = false;
                        this.rbLatency10ms.Checked = false;
                        this.rbLatency20ms.Checked = false;
                        break;
                }
            }

            // This must run after the limit checks above, because it narrows their result. It also
            // disables every option when latency cannot be set or the control is locked.
            this.rbLatency1ms.Enabled = this.rbLatency1ms.Enabled && m_selectedDevice.CanSetLatency && !Locked;
            this.rbLatency2ms.Enabled = this.rbLatency2ms.Enabled && m_selectedDevice.CanSetLatency && !Locked;
            this.rbLatency5ms.Enabled = this.rbLatency5ms.Enabled && m_selectedDevice.CanSetLatency && !Locked;
            this.rbLatency10ms.Enabled = this.rbLatency10ms.Enabled && m_selectedDevice.CanSetLatency && !Locked;
            this.rbLatency20ms.Enabled = this.rbLatency20ms.Enabled && m_selectedDevice.CanSetLatency && !Locked;
        }
        #endregion 

        #region Event Handlers

        /// <summary> Saves the selected latency to the device. </summary>
        /// <returns> true if it succeeds, false if it fails. </returns>
        internal override bool SaveToDevice()
        {
            // Starts as true, so having nothing to save counts as success.
            bool changeLatencyActionResult = true;

            if (Dirty && m_selectedDevice != null)
            {
                //Find which radio button surfaces the desired latency:
                RadioButton latencyRadioButton = this.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);

                // With no button checked, nothing is sent and Dirty stays set.
                if (latencyRadioButton != null)
                {
                    float latency = 0.0f;
                    // Tags are in ms but the device call takes seconds, e.g. tag 2 is sent as
                    // 0.002.
                    switch (Convert.ToInt32(latencyRadioButton.Tag))
                    {
                        case 1:
                            latency = 0.001f;
                            break;

                        case 2:
                            latency = 0.002f;
                            break;

                        case 5:
                            latency = 0.0050001f;
                            break;

                        case 10:
                            latency = 0.0100001f;
                            break;

                        case 20:
                            latency = 0.02f;
                            break;

                        default:
                            latency = 0;
                            break;
                    }

                    changeLatencyActionResult = DeviceManager.Instance.ChangeDeviceLatency(m_selectedDevice.DeviceReference, latency);

                    // Dirty is cleared only on success, so a failed change stays pending.
                    Dirty = !changeLatencyActionResult;
                }
            }

            return changeLatencyActionResult;
        }

        /// <summary> Event handler. Called by the latency radio buttons for click events. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void rbLatency_Click(object sender, EventArgs e)
        {
            //Find which radio button surfaces the desired latency:
            RadioButton latencyRadioButton = this.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);

            if (latencyRadioButton != null && latencyRadioButton.Tag != null)
            {
                // Picking the device's current latency again clears Dirty.
                Dirty = m_currentLatency != Convert.ToInt32(latencyRadioButton.Tag);
            }
        }
        #endregion

        #region Enable/Disable
        /// <summary>   Disables the control. </summary>
        internal override void DisableControl()
        {
            // Unlike EnableControl, this also clears the shown values. The next UpdateControlData
            // fills them again.
            this.lblActualLatency.Text = string.Empty;
                        
            this.rbLatency1ms.Checked = false;
            this.rbLatency2ms.Checked = false;
            this.rbLatency5ms.Checked = false;
            this.rbLatency10ms.Checked = false;
            this.rbLatency20ms.Checked = false;

            this.Enabled = false;
        }

        /// <summary>   Enables the control. </summary>
        internal override void EnableControl()
        {
            // Not as harsh disabling as the one above.
            this.Enabled = true;
        }
        #endregion
    }
}
