/*
 * Event data that carries one DeviceViewModel. It is fixed at construction and read-only after
 * that, so handlers can see which device the event concerns.
 */
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using System;

namespace Ixdalin.Omneo.MelriRia.ViewModel.EventArgs
{
    public class DeviceViewModelEventArgs : System.EventArgs
    {
        private DeviceViewModel m_deviceViewModel;

        public DeviceViewModel DeviceViewModel
        {
            get { return m_deviceViewModel; }
        }

        public DeviceViewModelEventArgs(DeviceViewModel deviceViewModel)
        {
            m_deviceViewModel = deviceViewModel;
        }
    }
}
