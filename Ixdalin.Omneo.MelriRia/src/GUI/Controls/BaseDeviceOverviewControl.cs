namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    using System;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;

    /// <summary>
    /// Base of the setting controls of the device overview: holds the selected device, the lock
    /// and the dirty state, and tells the window when a setting changed.
    /// </summary>
    public class BaseDeviceOverviewControl : UserControl
    {
        #region Member Variables

        /// <summary> The device whose settings are shown, or null. </summary>
        protected DeviceViewModel m_selectedDevice;

        private bool m_dirty;
        private bool m_locked;
        private bool m_requiresDeviceReboot;

        #endregion

        #region Construction

        /// <summary> Required by the designer. </summary>
        public BaseDeviceOverviewControl()
            : this(false)
        {
        }

        /// <param name="requiresDeviceReboot"> true if a saved change takes effect only after a reboot. </param>
        public BaseDeviceOverviewControl(bool requiresDeviceReboot)
        {
            m_requiresDeviceReboot = requiresDeviceReboot;
        }

        #endregion

        #region Properties

        /// <summary> Raised when Dirty changes. </summary>
        public event EventHandler SettingChanged;

        /// <summary> True while the shown setting differs from the device. </summary>
        public bool Dirty
        {
            get { return m_dirty; }
            set
            {
                if (m_dirty != value)
                {
                    m_dirty = value;
                    if (SettingChanged != null)
                    {
                        SettingChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary> True while the audio presets are locked: settings are shown, not edited. </summary>
        public bool Locked
        {
            get { return m_locked; }
        }

        /// <summary> True if a saved change needs a reboot of the device. </summary>
        public bool RequiresDeviceReboot
        {
            get { return m_requiresDeviceReboot; }
        }

        #endregion

        #region Overridables

        /// <summary> Shows the values of the selected device. </summary>
        internal virtual void UpdateControlData()
        {
        }

        /// <summary> Writes a changed setting to the device. </summary>
        /// <returns> true if nothing was to be saved or saving succeeded. </returns>
        internal virtual bool SaveToDevice()
        {
            return true;
        }

        internal virtual void EnableControl()
        {
            this.Enabled = true;
        }

        internal virtual void DisableControl()
        {
            this.Enabled = false;
        }

        /// <summary> Takes the newly selected device (or null) and shows its values. </summary>
        internal virtual void DeviceSelectionChanged(DeviceViewModel selectedDevice, bool bLocked)
        {
            m_locked = bLocked;
            if (selectedDevice == null)
            {
                // Disabled first: clearing the shown values may still read the old device.
                DisableControl();
                m_selectedDevice = null;
                Dirty = false;
            }
            else
            {
                m_selectedDevice = selectedDevice;
                Dirty = false;
                EnableControl();
                UpdateControlData();
            }
        }

        #endregion
    }
}
