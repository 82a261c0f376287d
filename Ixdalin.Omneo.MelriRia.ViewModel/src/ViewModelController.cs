/*
 * Keeps a sorted list of device view models in step with the device manager's add and remove
 * notifications, and re-raises those changes as its own events. It also forwards channel and
 * preset-lock changes as its own events. The constructor subscribes to the device manager
 * singleton and Dispose unsubscribes, so an instance keeps receiving device changes until
 * disposed. Every change to the list, and each filter update, runs under a lock on the list object
 * itself, which callers reading DeviceViewModels can also take.
 */
using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Business.EventArgs;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.ViewModel.EventArgs;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;

namespace Ixdalin.Omneo.MelriRia.ViewModel
{
    public class ViewModelController : IDisposable
    {
        public List<DeviceViewModel> DeviceViewModels
        {
            get { return m_deviceViewModels; }
        }

        public bool LockAudioPresets
        {
            get { return SettingsRepository.Instance.LockAudioPresets; }
            // The setting is written and stored only when the value differs, yet the change event
            // is raised on every set, even when the same value is assigned again.
            set
            {
                if (value != SettingsRepository.Instance.LockAudioPresets)
                {
                    SettingsRepository.Instance.LockAudioPresets = value;
                    SettingsRepository.Instance.Store();
                }
                OnLockPresetsPropertyChanged(this, null);
            }
        }

        public event EventHandler<DeviceViewModelEventArgs> DeviceAdded;
        public event EventHandler<AudioDeviceReferenceEventArgs> DeviceRemoved;
        public event EventHandler DeviceChannelPropertyChanged;
        public event EventHandler LockAudioPresetsPropertyChanged;

        /// <summary>
        /// This list instance is also the lock object for all list work; it is readonly, so every
        /// lock targets the same object.
        /// </summary>
        private readonly List<DeviceViewModel> m_deviceViewModels = new List<DeviceViewModel>();

        public ViewModelController()
        {
            DeviceManager.Instance.DeviceAdded += OnDeviceAdded;
            DeviceManager.Instance.DeviceRemoved += OnDeviceRemoved;
        }

        public void UpdateDeviceFilters()
        {
            // Takes the same lock as the add and remove handlers, so filters are never updated
            // while a device is being added or removed.
            lock (DeviceViewModels)
            {
                DeviceFilters.UpdateDeviceFilters(DeviceViewModels);
            }
        }

        private void OnDeviceAdded(object sender, AudioDeviceEventArgs e)
        {
            if (e == null || e.Device == null || e.Device.AudioDevice == null)
            {
                return;//hm no chance to inform someone
            }

            lock (DeviceViewModels)
            {
                // A device whose reference id is already listed is ignored, so repeated add
                // notifications for one device create no duplicate view model.
                if (m_deviceViewModels.Find(x => x.DeviceReference == e.Device.AudioDevice.ReferenceId) != null)
                {
                    return;
                }

                var deviceViewModel = CreateNewDeviceViewModel(e);

                if (deviceViewModel != null)
                {
                    // The filter is applied before the view model is listed or announced, so
                    // subscribers first see it with its filter state already set.
                    DeviceFilters.UpdateDeviceFilter(deviceViewModel, false);

                    deviceViewModel.ChannelPropertyChanged += OnDeviceChannelPropertyChanged;
                    m_deviceViewModels.Add(deviceViewModel);
                    // Subscribers run inside the lock and before the sort, so during the callback
                    // the new item is still last in the list.
                    if (DeviceAdded != null)
                    {
                        DeviceAdded(this, new DeviceViewModelEventArgs(deviceViewModel));
                    }
                    m_deviceViewModels.Sort();
                }
            }
        }

        private void OnDeviceRemoved(object sender, AudioDeviceReferenceEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            lock (DeviceViewModels)
            {
                var deviceViewModel = m_deviceViewModels.Find(x => x.DeviceReference == e.DeviceReferenceID);

                if (deviceViewModel != null)
                {
                    // Detaching and cleaning up before removal stops the removed view model from
                    // forwarding channel changes through this controller.
                    deviceViewModel.ChannelPropertyChanged -= OnDeviceChannelPropertyChanged;
                    deviceViewModel.Cleanup();
                    m_deviceViewModels.Remove(deviceViewModel);
                    if (DeviceRemoved != null)
                    {
                        // A fresh args object carrying the same reference id is raised, rather
                        // than passing on the one received.
                        DeviceRemoved(this, new AudioDeviceReferenceEventArgs(e.DeviceReferenceID));
                    }
                }
            }
        }

        private void OnDeviceChannelPropertyChanged(object sender, System.EventArgs e)
        {
            if (DeviceChannelPropertyChanged != null)
            {
                DeviceChannelPropertyChanged(this, e);
            }
        }
        
        private void OnLockPresetsPropertyChanged(object sender, System.EventArgs e)
        {
            if (LockAudioPresetsPropertyChanged != null)
            {
                LockAudioPresetsPropertyChanged(this, e);
            }
        }

        private static DeviceViewModel CreateNewDeviceViewModel(AudioDeviceEventArgs e)
        {
            var viewModel = new DeviceViewModel(e);
            return viewModel;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);    
        }

        protected virtual void Dispose(bool disposing)
        {
            DeviceManager.Instance.DeviceAdded -= OnDeviceAdded;
            DeviceManager.Instance.DeviceRemoved -= OnDeviceRemoved;
        }
    }
}
