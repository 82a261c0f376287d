using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using System.Linq;

namespace Ixdalin.Omneo.MelriRia.ViewModel
{
    public static class DeviceFilters
    {
        /// <summary>
        /// Empty filters match every device, so all devices start visible.
        /// </summary>
        private static string s_txFilter = string.Empty;
        private static string s_rxFilter = String.Empty;
        private static bool s_onlyShowConnectedDevices = false;

        public static event EventHandler DeviceFiltersChanged;

        /// <summary>
        /// The text filter to be applied to the devices name for Rx Channels.
        /// </summary>
        /// <param name="receiveDeviceFilter"></param>
        /// <param name="transmitDeviceFilter"></param>
        public static void UpdateCurrentFilter(string receiveDeviceFilter, string transmitDeviceFilter)
        {
            s_rxFilter = receiveDeviceFilter;
            s_txFilter = transmitDeviceFilter;
        }

        /// <summary>
        /// Determines whether to only show connected devices.
        /// </summary>
        /// <param name="onlyShowConnectedDevices">Value to indicate if only to show connected devices.</param>
        public static void UpdateCurrentFilter(bool onlyShowConnectedDevices)
        {
            s_onlyShowConnectedDevices = onlyShowConnectedDevices;
        }

        /// <summary>
        /// Update the DeviceViewModel with the current filters.
        /// </summary>
        /// <param name="deviceViewModels">List of DeviceViewModels to updaste with the updated filter.</param>
        internal static void UpdateDeviceFilters<T>(List<T> deviceViewModels) where T : DeviceViewModel
        {
            lock (deviceViewModels)
            {
                foreach (var device in deviceViewModels)
                {
                    var deviceViewModel = device as DeviceViewModel;
                    UpdateDeviceFilter(deviceViewModel, false); // Don't publish event.
                }
            }
            // Raised even when the list is empty.
            OnDeviceFiltersChanged(null, null); // NOTE: cannot send self as event handler (it is static class and this not accessable)
        }

        /// <summary>
        /// Update the DeviceViewModel with the current filters.
        /// </summary>
        /// <param name="device">DeviceViewModel to updaste with the updated filter.</param>
        /// <param name="sendUpdateEvent">Determines whether to publish the DeviceFiltersChanged event.</param>
        internal static void UpdateDeviceFilter(DeviceViewModel device, bool sendUpdateEvent)
        {
            if (device != null)
            {
                // Case-insensitive substring match; for example, filter "amp" matches "Stage AMP
                // 2". A null device name matches only when the filter is empty.
                var txMatch = string.IsNullOrEmpty(s_txFilter) || device.Name?.Contains(s_txFilter, StringComparison.OrdinalIgnoreCase) == true;
                var rxMatch = string.IsNullOrEmpty(s_rxFilter) || device.Name?.Contains(s_rxFilter, StringComparison.OrdinalIgnoreCase) == true;

                if (s_onlyShowConnectedDevices) // if we are asked to only show connected devices then we need to shor only devices with connections.
                {
                    // With the connected-only option, a device must both match the name and have
                    // its combined channel state equal to Connected for that direction.
                    device.TxVisible = txMatch && device.GetCombinedTxChannelState() == DeviceConnectionState.Connected;
                    device.RxVisible = rxMatch && device.GetCombinedRxChannelState() == DeviceConnectionState.Connected;
                }
                else
                {
                    device.TxVisible = txMatch;
                    device.RxVisible = rxMatch;
                }

                if (sendUpdateEvent)
                    OnDeviceFiltersChanged(null, null); // NOTE: cannot send self as event handler (it is static class and this not accessable)
            }
        }

        /// <summary>
        /// Single-device form that always raises the change event.
        /// </summary>
        internal static void UpdateDeviceFilters(this DeviceViewModel device)
        {
            DeviceFilters.UpdateDeviceFilter(device, true);
        }

        private static void OnDeviceFiltersChanged(object sender, System.EventArgs e)
        {
            if (DeviceFiltersChanged != null)
                DeviceFiltersChanged(sender, e);
        }
    }
}
