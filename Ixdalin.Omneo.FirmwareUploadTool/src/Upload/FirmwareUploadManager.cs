/*
 * Keeps a table of devices keyed by host name, filled from service browser replies, and reads the
 * model and component versions of each new or re-registered device over OCA or OCP on a pool
 * thread. Uploads run on one background thread per device, which walks that device's images in
 * order, while a per-component counter under its own monitor caps how many uploaders of one
 * component run at once. A shared count of active device workers suppresses version reads during
 * uploads; when it drops to zero, UploadsFinished is raised and every listed device is read again.
 * Uploaders call back into the manager for a device's registration type, domain, port and browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using Ixdalin.CAP.OCP;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.IBonjourServices;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.FirmwareImageHandling;
using Ixdalin.Omneo.FirmwareUploadTool.Helpers;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;
using Oca.Ocp1;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Finds the devices through the service browsers, reads their model and component versions,
    /// and runs the uploads: per device one worker that runs the uploaders of its components one
    /// after the other, each kind of uploader limited to its MaximumConcurrentUploads.
    /// </summary>
    public class FirmwareUploadManager : IFirmwareUploadManager, IDisposable
    {
        /// <summary>
        /// The registration types browsed for
        /// </summary>
        private static readonly string[] REGISTRATION_TYPES =
        {
            FirmwareUploadManagerHelpers.REG_TYPE_OCA,
            FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC,
            FirmwareUploadManagerHelpers.REG_TYPE_OCP,
            FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE
        };

        private readonly FirmwareUploadFactory m_factory;
        private readonly uint m_interfaceIndex;
        private readonly IPAddress m_localIPAddress;
        private readonly string m_pskIdentity;
        /// <summary>
        /// Null means no filter; IsDeviceSelected applies both filters when Devices is read.
        /// </summary>
        private readonly string[] m_deviceNames;
        private readonly ulong[] m_modelIds;

        /// <summary>
        /// At most one browser for each registration type and domain, keyed by their concatenation;
        /// locked on itself, separately from m_locker.
        /// </summary>
        private readonly Dictionary<string, Ocp1ServiceBrowser> m_serviceBrowsers = new Dictionary<string, Ocp1ServiceBrowser>();
        /// <summary>
        /// Keyed by host name ignoring case, so differing case maps to one entry. Entries are only
        /// ever added or marked offline, never removed.
        /// </summary>
        private readonly Dictionary<string, FirmwareUploadDevice> m_devices = new Dictionary<string, FirmwareUploadDevice>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Number of uploads running per component; read and changed only under its own monitor in
        /// WaitForUploadSlot and ReleaseUploadSlot.
        /// </summary>
        private readonly Dictionary<OcpComponent, int> m_runningUploads = new Dictionary<OcpComponent, int>();
        /// <summary>
        /// Guards m_devices and the device fields that discovery writes.
        /// </summary>
        private readonly object m_locker = new object();
        /// <summary>
        /// Count of device workers still running; changed only through Interlocked.
        /// </summary>
        private int m_activeDeviceUploads;
        /// <summary>
        /// Set by Dispose; the upload loop in RunUpload checks it between steps.
        /// </summary>
        private bool m_disposed;

        public FirmwareUploadManager(FirmwareUploadFactory factory, uint interfaceIndex, IPAddress localIPAddress, string pskIdentity,
                                     string[] deviceNames, ulong[] modelIds)
        {
            m_factory = factory;
            m_interfaceIndex = interfaceIndex;
            m_localIPAddress = localIPAddress;
            m_pskIdentity = pskIdentity;
            m_deviceNames = deviceNames;
            m_modelIds = modelIds;
        }

        #region Events

        public event EventHandler<DiscoveredDeviceEventArgs> DeviceDiscovered;

        /// <summary>
        /// Raised instead of DeviceDiscovered when the service's registration type is
        /// REG_TYPE_OCP_UPDATE.
        /// </summary>
        public event EventHandler<DiscoveredDeviceEventArgs> FailsafeDeviceDiscovered;

        /// <summary>
        /// The list of devices or what is known of one of them changed
        /// </summary>
        public event EventHandler DevicesChanged;

        /// <summary>
        /// Status of an upload (forwarded from the uploaders)
        /// </summary>
        public event EventHandler<UploadEventArgs> UploadStatus;

        /// <summary>
        /// Progress of an upload (forwarded from the uploaders)
        /// </summary>
        public event EventHandler<ProgressEventArgs> UploadProgress;

        /// <summary>
        /// All uploads started by StartUpload have finished
        /// </summary>
        public event EventHandler UploadsFinished;

        #endregion

        #region Properties

        public string PskIdentity
        {
            get { return m_pskIdentity; }
        }

        /// <summary>
        /// The devices found that pass the device name and model ID filters
        /// </summary>
        public ReadOnlyCollection<FirmwareUploadDevice> Devices
        {
            get
            {
                lock (m_locker)
                {
                    // Builds a new list under the lock, so callers get a snapshot that later
                    // discovery does not change. Devices filtered out stay in the table and can
                    // show up once their model ID is read; a device only ever reported as lost has
                    // a null Name and sorts first.
                    return m_devices.Values.Where(IsDeviceSelected).OrderBy(device => device.Name).ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Whether uploads are running
        /// </summary>
        public bool IsUploading
        {
            // Nonzero from StartUpload until the last device worker has finished.
            get { return m_activeDeviceUploads > 0; }
        }

        #endregion

        #region Discovery

        /// <summary>
        /// Start browsing for all registration types in the browse domain
        /// </summary>
        /// <returns>True if every browser started</returns>
        public bool StartDiscovery()
        {
            bool success = true;
            foreach (string registrationType in REGISTRATION_TYPES)
            {
                // The &= keeps the loop going after a failure, so every type is still tried; the
                // result is false if any browser failed to start.
                success &= AddServiceBrowser(registrationType, UserSettings.BROWSE_DOMAIN) != null;
            }
            return success;
        }

        private Ocp1ServiceBrowser AddServiceBrowser(string registrationType, string domainName)
        {
            // Example: each registration type and domain pair gives one key, so the browser that
            // GetServiceBrowser hands to uploaders is the same instance that discovery uses.
            string key = registrationType + domainName;
            // The lock spans the Browse call, so two callers cannot create two browsers for one
            // key.
            lock (m_serviceBrowsers)
            {
                Ocp1ServiceBrowser serviceBrowser;
                if (!m_serviceBrowsers.TryGetValue(key, out serviceBrowser))
                {
                    serviceBrowser = OmneoHostInterface.Instance.RetrieveServiceBrowser();
                    if (null != serviceBrowser)
                    {
                        // Subscribed before Browse, so replies raised while browsing starts
                        // already reach the handler.
                        serviceBrowser.ServiceBrowseReply += OnServiceBrowseReply;
                        if (serviceBrowser.Browse(m_interfaceIndex, registrationType, domainName, true) == ZeroConfStatusCode.SUCCESS)
                        {
                            m_serviceBrowsers.Add(key, serviceBrowser);
                        }
                        else
                        {
                            // A browser that fails to start is unhooked, released and not stored;
                            // null is returned and a later call for the same key tries again.
                            OcfHostInterface.LogError("Failed to start browsing for {0} in {1}", registrationType, domainName);
                            serviceBrowser.ServiceBrowseReply -= OnServiceBrowseReply;
                            serviceBrowser.Terminate(false);
                            serviceBrowser.Dispose();
                            serviceBrowser = null;
                        }
                    }
                }
                return serviceBrowser;
            }
        }

        private void OnServiceBrowseReply(object sender, ServiceBrowseReplyEventArgs e)
        {
            Ocp1Service service = e.Service;
            string registrationType = service.RegistrationType;
            string domainName = service.DomainName;
            FirmwareUploadDevice device;
            bool readInformation = false;

            lock (m_locker)
            {
                // An entry is created even for a lost service, so a device first seen as gone is
                // recorded offline with only its host name.
                if (!m_devices.TryGetValue(service.HostName, out device))
                {
                    device = new FirmwareUploadDevice(service.HostName);
                    m_devices.Add(service.HostName, device);
                }

                // Example: a device online as OCA that is then added under the OCP update type
                // gets readInformation true because its type changed; a repeated add of the same
                // type while online gives false.
                if (e.ServiceAdded)
                {
                    // The last registration wins: a device that restarts into its bootloader is
                    // found again under the bootloader type, and the uploaders follow it.
                    readInformation = !device.Online || device.RegistrationType != registrationType;
                    device.Name = service.Name;
                    device.HostIpAddress = service.HostIpAddress;
                    device.Port = service.Port;
                    device.RegistrationType = registrationType;
                    device.DomainName = domainName;
                    device.Online = true;
                }
                else if (device.RegistrationType == registrationType)
                {
                    // The entry stays so that uploaders waiting for the device keep its last type,
                    // domain and port.
                    device.Online = false;
                }
            }

            // Logging and the events below run after the lock is left, so handlers never hold
            // m_locker.
            OcfHostInterface.LogInfo("Service {0} for {1} ({2}/{3}:{4}, {5}{6})", e.ServiceAdded ? "added" : "lost",
                                     service.Name, service.HostName, service.HostIpAddress, service.Port, registrationType, domainName);

            DiscoveredDeviceEventArgs args = new DiscoveredDeviceEventArgs(e.ServiceAdded, service.Name, registrationType, domainName,
                                                                           service.HostName, service.Port, service.HostIpAddress);
            // The update type is compared ignoring case to choose which event handlers are called.
            EventHandler<DiscoveredDeviceEventArgs> handler =
                FirmwareUploadManagerHelpers.REG_TYPE_OCP_UPDATE.Equals(registrationType, StringComparison.OrdinalIgnoreCase) ? FailsafeDeviceDiscovered : DeviceDiscovered;
            if (handler != null)
            {
                handler(this, args);
            }

            // While any upload runs, the read is skipped and only DevicesChanged is raised; the
            // versions are read again for all listed devices once the uploads finish. The read
            // goes to a pool thread because it opens a network session, and it raises
            // DevicesChanged itself when done.
            if (readInformation && m_activeDeviceUploads == 0)
            {
                ThreadPool.QueueUserWorkItem(state => ReadDeviceInformation(device));
            }
            else
            {
                NotifyDevicesChanged();
            }
        }

        /// <summary>
        /// Read the model and the component versions of a device
        /// </summary>
        private void ReadDeviceInformation(FirmwareUploadDevice device)
        {
            // The type is read once: OCA and secure OCA go through an OCA session, any other type
            // through OCP.
            string registrationType = device.RegistrationType;
            if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(registrationType, StringComparison.OrdinalIgnoreCase) ||
                FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(registrationType, StringComparison.OrdinalIgnoreCase))
            {
                // The browser comes from GetServiceBrowser, which may create it for this type and
                // domain; secure mode, with the PSK identity, is used only for the secure OCA
                // type.
                OcaSessionID sessionID = Connect(device.HostName, device.Port, SocketNetworkProtocolType.Tcp,
                                                 GetServiceBrowser(registrationType, device.DomainName) as OmneoServiceBrowser,
                                                 device.HostName, FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(registrationType, StringComparison.OrdinalIgnoreCase), m_pskIdentity);
                if (OcaSessionID.Invalid != sessionID)
                {
                    using (OcaDeviceManagerProxy deviceManagerProxy = new OcaDeviceManagerProxy(sessionID))
                    {
                        OcaModelGUID modelGUID;
                        if (deviceManagerProxy.GetModelGUID(out modelGUID) == OcaStatus.OK)
                        {
                            // A failed read leaves the previous value, which is 0 for a device
                            // never read.
                            device.ModelId = (uint)modelGUID.ModelCodeAsUInt32;
                        }
                    }
                    using (OcaFirmwareManagerProxy firmwareManagerProxy = new OcaFirmwareManagerProxy(sessionID))
                    {
                        ReadOnlyCollection<OcaVersion> versions;
                        if (firmwareManagerProxy.GetComponentVersions(out versions) == OcaStatus.OK)
                        {
                            // Only the OCA path sets OcaVersions; RunUpload hands them to
                            // uploaders that ask for the current versions.
                            device.OcaVersions = versions;
                            foreach (OcaVersion version in versions)
                            {
                                // Example: a component reported with major 1, minor 2, build 45 is
                                // stored as "1.2.45"; a component already stored but not reported
                                // keeps its old string.
                                device.SetComponentVersion((ushort)version.Component,
                                    string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", (uint)version.Major, (uint)version.Minor, (uint)version.Build));
                            }
                        }
                    }
                    // The session is closed only after both proxies have been disposed.
                    OcaCommandHandlerController.Instance.Disconnect(sessionID);
                }
                else
                {
                    OcfHostInterface.LogWarning("Could not connect to {0}:{1} to read its versions", device.HostName, device.Port);
                }
            }
            else
            {
                SessionID sessionID = OcpCommandHandlerController.Instance.Connect(device.HostName, device.Port, false, false,
                                                                                   GetServiceBrowser(registrationType, device.DomainName) as IServiceBrowser);
                if (SessionID.INVALID != sessionID)
                {
                    using (OcpFirmwareManagerProxy firmwareManagerProxy = new OcpFirmwareManagerProxy(sessionID, false))
                    {
                        ReadOnlyCollection<OcpVersion> versions;
                        if (firmwareManagerProxy.GetComponentVersions(out versions) == OcpStatus.OK)
                        {
                            foreach (OcpVersion version in versions)
                            {
                                device.SetComponentVersion((ushort)version.Component,
                                    string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", version.Major, version.Minor, version.Build));
                            }
                        }
                    }
                    OcpCommandHandlerController.Instance.Disconnect(sessionID);
                }
                else
                {
                    OcfHostInterface.LogWarning("Could not connect to {0}:{1} to read its versions", device.HostName, device.Port);
                }
            }
            // Raised after a failed connect as well, so listeners refresh either way.
            NotifyDevicesChanged();
        }

        /// <summary>
        /// Whether a device passes the /devices and /modelids filters
        /// </summary>
        private bool IsDeviceSelected(FirmwareUploadDevice device)
        {
            // A null filter lets every device through; otherwise a name matches the service name
            // or the host name, ignoring case. Example: filter "dev-a" selects a device whose
            // HostName is "DEV-A".
            bool nameSelected = m_deviceNames == null ||
                                m_deviceNames.Any(name => string.Equals(name, device.Name, StringComparison.OrdinalIgnoreCase) ||
                                                          string.Equals(name, device.HostName, StringComparison.OrdinalIgnoreCase));
            // With a model filter, a device whose model has not been read still has ModelId 0 and
            // stays hidden unless 0 is in the list.
            bool modelSelected = m_modelIds == null || m_modelIds.Contains(device.ModelId);
            return nameSelected && modelSelected;
        }

        private void NotifyDevicesChanged()
        {
            // Copied to a local so an unsubscribe on another thread between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler handler = DevicesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IFirmwareUploadManager

        public string GetDeviceRegistrationType(string hostName)
        {
            lock (m_locker)
            {
                FirmwareUploadDevice device;
                // An unknown host gives null.
                return m_devices.TryGetValue(hostName, out device) ? device.RegistrationType : null;
            }
        }

        public string GetDeviceDomainName(string hostName)
        {
            lock (m_locker)
            {
                FirmwareUploadDevice device;
                return m_devices.TryGetValue(hostName, out device) ? device.DomainName : null;
            }
        }

        public ushort GetDevicePort(string hostName)
        {
            lock (m_locker)
            {
                FirmwareUploadDevice device;
                // 0 stands for an unknown host.
                return m_devices.TryGetValue(hostName, out device) ? device.Port : (ushort)0;
            }
        }

        public object GetServiceBrowser(string registrationType, string domainName)
        {
            // Null when the type or domain is missing; otherwise the shared browser for that pair,
            // created and started if needed, or null if it could not start.
            return (registrationType != null && domainName != null) ? AddServiceBrowser(registrationType, domainName) : null;
        }

        public void ReconfirmService(string hostName, string registrationType, string domainName)
        {
            // The device counts as gone until its service is announced again; the browser reports
            // it then and DeviceDiscovered is raised.
            lock (m_locker)
            {
                FirmwareUploadDevice device;
                if (m_devices.TryGetValue(hostName, out device) && device.RegistrationType == registrationType)
                {
                    // Only a matching registration type is marked offline, so reconfirming an old
                    // type does not hide a device that has re-registered under another.
                    device.Online = false;
                }
            }
            OcfHostInterface.LogInfo("Reconfirming service {0} of {1} in {2}", registrationType, hostName, domainName);
            NotifyDevicesChanged();
        }

        public OcaSessionID Connect(string hostName, int port, SocketNetworkProtocolType protocolType, OmneoServiceBrowser serviceBrowser,
                                    string deviceName, bool secure, string pskIdentity)
        {
            // The port is narrowed to ushort; host name, device name and PSK identity are wrapped
            // as OcaString next to the protocol, browser and secure flag.
            OcaConnectParameters connectParameters = new Ocp1ConnectParameters(new OcaString(hostName),
                                                                               (OcaUint16)(ushort)port,
                                                                               protocolType,
                                                                               serviceBrowser,
                                                                               new OcaString(deviceName),
                                                                               secure,
                                                                               new OcaString(pskIdentity));
            // Callers compare the returned session ID with OcaSessionID.Invalid to detect a failed
            // connect.
            return OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, connectParameters);
        }

        #endregion

        #region Uploads

        /// <summary>
        /// Upload images to devices
        /// </summary>
        /// <param name="file">The firmware file the images come from</param>
        /// <param name="jobs">Per device the images to upload, in upload order</param>
        public void StartUpload(FirmwareImageFile file, IDictionary<FirmwareUploadDevice, IList<FirmwareImage>> jobs)
        {
            foreach (KeyValuePair<FirmwareUploadDevice, IList<FirmwareImage>> job in jobs)
            {
                // Counted before the thread starts, so IsUploading is true at once and a worker
                // that finishes early cannot drop the count to zero while others are still being
                // started.
                Interlocked.Increment(ref m_activeDeviceUploads);
                FirmwareUploadDevice device = job.Key;
                IList<FirmwareImage> images = job.Value;
                Thread worker = new Thread(() => RunDeviceUploads(file, device, images));
                // Background threads do not keep the process alive when it exits.
                worker.IsBackground = true;
                worker.Name = "Upload " + device.HostName;
                worker.Start();
            }
        }

        private void RunDeviceUploads(FirmwareImageFile file, FirmwareUploadDevice device, IList<FirmwareImage> images)
        {
            try
            {
                // Images run strictly in list order, one at a time for this device; RunUpload
                // catches errors raised inside the upload steps, so such a failure does not stop
                // the later images.
                foreach (FirmwareImage image in images)
                {
                    RunUpload(file, device, image);
                }
            }
            finally
            {
                // In a finally, so a worker that throws still decrements; only the worker that
                // brings the count to zero raises UploadsFinished and queues the reads.
                if (Interlocked.Decrement(ref m_activeDeviceUploads) == 0)
                {
                    EventHandler handler = UploadsFinished;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                    // The versions changed; read them again.
                    foreach (FirmwareUploadDevice uploaded in Devices)
                    {
                        // Devices gives only the devices passing the filters, so only those are
                        // read again.
                        FirmwareUploadDevice current = uploaded;
                        ThreadPool.QueueUserWorkItem(state => ReadDeviceInformation(current));
                    }
                }
            }
        }

        private void RunUpload(FirmwareImageFile file, FirmwareUploadDevice device, FirmwareImage image)
        {
            // The image header's component number selects both the uploader and its concurrency
            // slot.
            OcpComponent component = (OcpComponent)image.Header.Component;
            using (IFirmwareImageUploader uploader = m_factory.CreateUploader(component))
            {
                if (uploader == null)
                {
                    // Returns before a slot is taken, so there is nothing to release.
                    OcfHostInterface.LogWarning("No uploader for component {0} on {1}", image.Header.Component, device.HostName);
                    return;
                }

                // Outside the try, so the finally releases only a slot that was actually taken;
                // blocks while MaximumConcurrentUploads uploads of this component are already
                // running.
                WaitForUploadSlot(component, uploader.MaximumConcurrentUploads);
                try
                {
                    IFirmwareUploadManagerUser managerUser = uploader as IFirmwareUploadManagerUser;
                    if (managerUser != null)
                    {
                        managerUser.SetFirmwareUploadManager(this);
                    }
                    IFirmwareUploadFirmwareInformation information = uploader as IFirmwareUploadFirmwareInformation;
                    if (information != null)
                    {
                        // Keyed by the device's model ID; left empty when no OCA versions were
                        // read for the device.
                        Dictionary<uint, ReadOnlyCollection<OcaVersion>> currentVersions = new Dictionary<uint, ReadOnlyCollection<OcaVersion>>();
                        if (device.OcaVersions != null)
                        {
                            currentVersions[(uint)device.ModelId] = device.OcaVersions;
                        }
                        information.SetFirmwareUploadFirmwareInformation(file.Header, image.Header, new ReadOnlyDictionary<uint, ReadOnlyCollection<OcaVersion>>(currentVersions));
                    }

                    // Connection data are taken from the device as it stands now; Secure is set
                    // only for the secure OCA type.
                    uploader.UseIpV6 = false;
                    uploader.HostOrIpAddress = device.HostName;
                    uploader.Port = device.Port;
                    uploader.Secure = FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(device.RegistrationType, StringComparison.OrdinalIgnoreCase);
                    uploader.LocalIPAddress = m_localIPAddress;
                    uploader.UploadStatus += OnUploadStatus;
                    uploader.UploadProgress += OnUploadProgress;
                    uploader.SetData(image.Data, (int)image.Header.Crc);

                    OcfHostInterface.LogInfo("Uploading component {0} version {1} to {2}", component, image.Header.Version, device.HostName);
                    // Each step returns true while more work remains; Dispose ends the loop
                    // between steps.
                    while (!m_disposed && uploader.ExecuteUploadStep())
                    {
                    }

                    uploader.UploadStatus -= OnUploadStatus;
                    uploader.UploadProgress -= OnUploadProgress;
                }
                catch (Exception ex)
                {
                    OcfHostInterface.LogError("Upload of component {0} to {1} stopped: {2}", component, device.HostName, ex.Message);
                    // An exception is turned into a FinishedWithError status, so listeners still
                    // see this upload end.
                    OnUploadStatus(uploader, new UploadEventArgs(component, device.HostName, device.Port, FirmwareUploadStatus.FinishedWithError));
                }
                finally
                {
                    ReleaseUploadSlot(component);
                }
            }
        }

        private void WaitForUploadSlot(OcpComponent component, int maximumConcurrentUploads)
        {
            lock (m_runningUploads)
            {
                int running;
                // Example: with a limit of 2 and 2 running, the thread waits; after a release
                // drops the count to 1, the woken thread checks again and takes the slot, making
                // 2. With no entry yet, running is 0 and the slot is taken at once.
                while (m_runningUploads.TryGetValue(component, out running) && running >= maximumConcurrentUploads)
                {
                    Monitor.Wait(m_runningUploads);
                }
                m_runningUploads[component] = running + 1;
            }
        }

        private void ReleaseUploadSlot(OcpComponent component)
        {
            lock (m_runningUploads)
            {
                m_runningUploads[component]--;
                // PulseAll wakes waiters of every component, since all share one monitor; each
                // checks its own count again.
                Monitor.PulseAll(m_runningUploads);
            }
        }

        private void OnUploadStatus(object sender, UploadEventArgs e)
        {
            EventHandler<UploadEventArgs> handler = UploadStatus;
            if (handler != null)
            {
                // Forwarded with the manager as the sender.
                handler(this, e);
            }
        }

        private void OnUploadProgress(object sender, ProgressEventArgs e)
        {
            EventHandler<ProgressEventArgs> handler = UploadProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        public void Dispose()
        {
            // Set first so running upload loops stop after their current step; the device table
            // and the worker threads are left as they are.
            m_disposed = true;
            lock (m_serviceBrowsers)
            {
                foreach (Ocp1ServiceBrowser serviceBrowser in m_serviceBrowsers.Values)
                {
                    // Unhooked before termination, so no further replies reach the manager.
                    serviceBrowser.ServiceBrowseReply -= OnServiceBrowseReply;
                    serviceBrowser.Terminate(false);
                    serviceBrowser.Dispose();
                }
                m_serviceBrowsers.Clear();
            }
        }
    }
}
