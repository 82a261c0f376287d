/*
 * Keeps one process-wide registry of device proxies keyed by reference Guid, and routes lookups,
 * configuration changes, reboots and removal to the matching proxy. Every access to the dictionary
 * except in Dispose happens under m_deviceLocker. A proxy enters the registry uninitialized
 * through RetrieveDeviceProxy, and lookups by id skip it until IsInitialized reports true.
 * AddInitializedDeviceProxy then announces it through DeviceAdded. RemoveDevice terminates,
 * disposes and drops a proxy, then raises DeviceRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Business.EventArgs;
using Ixdalin.Omneo.MelriRia.Business.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Ocp1;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
    public class DeviceManager : IDeviceManager, IDisposable

    {
        /// <summary>
        /// Created once when the type is first used; with the constructor private, Instance is the
        /// only way to reach the registry.
        /// </summary>
        private static DeviceManager _instance = new DeviceManager();
        private Dictionary<Guid, DeviceProxy> m_devices;

        /// <summary>
        /// Guards m_devices and serializes every proxy call made through the Change and Reboot
        /// methods below.
        /// </summary>
        private object m_deviceLocker = new object();
        /// <summary>
        /// Stays null until SetOcp1Network assigns it; it is read and written without the lock.
        /// </summary>
        private Ocp1Network m_network;

        private DeviceManager()
        {
            m_devices = new Dictionary<Guid, DeviceProxy>();
        }

        public static DeviceManager Instance
        {
            get { return _instance; }
        }

        public Ocp1Network Network
        {
            get { return m_network; }
        }

        /// <summary>
        /// Returns null both for an unknown id and for a stored proxy that is not yet initialized,
        /// which is how DeviceService decides whether to initialize a device or only update it.
        /// </summary>
        internal DeviceProxy FindDeviceProxyById(Guid deviceReferenceId)
        {
            DeviceProxy device = null;
            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId) && m_devices[deviceReferenceId].IsInitialized())
                {
                    device = m_devices[deviceReferenceId];
                }
            }

            return device;
        }

        /// <summary>
        /// A null or empty host name returns null without taking the lock; otherwise the first
        /// proxy in dictionary enumeration order whose HostName matches is returned, whether
        /// initialized or not.
        /// </summary>
        public DeviceProxy FindDeviceProxyByHostName(string hostName)
        {
            DeviceProxy device = null;
            if (!string.IsNullOrEmpty(hostName))
            {
                lock(m_deviceLocker)
                {
                    foreach(DeviceProxy deviceProxy in m_devices.Values)
                    {
                        if (deviceProxy != null && deviceProxy.HostName == hostName)
                        {
                            device = deviceProxy;
                            break;
                        }
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Only initialized proxies are inspected, and the loop does not stop at a match: if two
        /// initialized devices share the name, the lookup on the one enumerated last decides the
        /// result, even a null after the first found a channel.
        /// </summary>
        public TransmitAudioChannelModel FindTransmitAudioChannel(string transmitChannelLabel, string deviceName)
        {
            TransmitAudioChannelModel channel = null;
            lock(m_deviceLocker)
            {
                foreach(DeviceProxy deviceProxy in m_devices.Values)
                {
                    if (deviceProxy.IsInitialized() && deviceProxy.AudioDevice.Name.Equals(deviceName))
                    {
                        var table = deviceProxy.AudioDevice.TxChannels;
                        channel =
                            table.Where(v => v.Label.Equals(transmitChannelLabel)).FirstOrDefault();
                    }
                }
            }
            
            return channel;
        }

        /// <summary>
        /// Get-or-create: an unknown id gets a fresh DeviceProxy stored under it, and a repeated
        /// call returns that same instance. The new proxy is uninitialized, so FindDeviceProxyById
        /// keeps returning null for it until Initialize succeeds.
        /// </summary>
        public DeviceProxy RetrieveDeviceProxy(Guid deviceReferenceId)
        {
            DeviceProxy device = null;
            lock(m_deviceLocker)
            {
                if (!m_devices.ContainsKey(deviceReferenceId))
                {
                    m_devices.Add(deviceReferenceId, new DeviceProxy());
                }
                device = m_devices[deviceReferenceId];
            }

            return device;
        }

        /// <summary>
        /// Stores nothing, since RetrieveDeviceProxy already holds the proxy; it checks that the
        /// proxy and its AudioDevice are present and raises DeviceAdded outside the lock.
        /// </summary>
        public void AddInitializedDeviceProxy(DeviceProxy deviceProxy)
        {
            if (deviceProxy == null)
            {
                throw new ArgumentNullException("deviceProxy");
            }

            if (deviceProxy.AudioDevice == null)
            {
                throw new ArgumentNullException("deviceProxy.AudioDevice");
            }

            if (DeviceAdded != null)
            {
                DeviceAdded(this, new AudioDeviceEventArgs(deviceProxy));
            }
        }

        #region Handle Device Actions

        /// <summary>
        /// An unknown id is ignored. Terminate runs before Dispose, the entry is removed
        /// afterwards, and DeviceRemoved handlers run on the calling thread while m_deviceLocker is
        /// still held.
        /// </summary>
        public void RemoveDevice(Guid deviceReferenceId)
        {
            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    m_devices[deviceReferenceId].Terminate();
                    m_devices[deviceReferenceId].Dispose();
                    m_devices.Remove(deviceReferenceId);
                    if (DeviceRemoved != null)
                    {
                        DeviceRemoved(this, new AudioDeviceReferenceEventArgs(deviceReferenceId));
                    }
                }
            }
        }

        public void SetOcp1Network(Ocp1Network network)
        {
            m_network = network;
        }

        #endregion

        #region Handle Device Addition/Removal Events and Actions

        public event EventHandler<AudioDeviceEventArgs> DeviceAdded;

        public event EventHandler<AudioDeviceReferenceEventArgs> DeviceRemoved;

        #endregion

        #region Note Device Actions

        /// <summary>
        /// Like the other Change and Reboot methods, returns false for an unknown id and otherwise
        /// the proxy's own result; IsInitialized is not checked here, and the proxy call runs
        /// inside the lock.
        /// </summary>
        public bool ChangeDeviceName(Guid deviceReferenceId, string newName)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ChangeDeviceName(newName);
                }
            }

            return result;
        }

        public bool ChangeDeviceSampleRate(Guid deviceReferenceId, string newSampleRate)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ChangeDeviceSampleRate(newSampleRate);
                }
            }

            return result;
        }

        public bool ChangeDeviceLatency(Guid deviceReferenceId, float newLatency)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ChangeDeviceLatency(newLatency);
                }
            }

            return result;
        }

        public bool ChangeDeviceNetworkMode(Guid deviceReferenceId, DeviceNetworkModeEnum newDeviceNetworkMode)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ChangeDeviceNetworkMode(newDeviceNetworkMode);
                }
            }

            return result;
        }

        public bool ChangeDeviceIpSettings(Guid deviceReferenceId, List<DeviceNetworkInterfaceModel> networkSettings)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ChangeDeviceIpSettings(networkSettings);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebooting is delegated to the proxy's ResetDevice.
        /// </summary>
        public bool RebootDevice(Guid deviceReferenceId)
        {
            bool result = false;

            lock(m_deviceLocker)
            {
                if (m_devices.ContainsKey(deviceReferenceId))
                {
                    result = m_devices[deviceReferenceId].ResetDevice();
                }
            }
            
            return result;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, each proxy is terminated and disposed before the dictionary is
        /// emptied; with false nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach(DeviceProxy device in m_devices.Values)
                {
                    device.Terminate();
                    device.Dispose();
                }
                m_devices.Clear();
            }
        }

        #endregion
    }
}
