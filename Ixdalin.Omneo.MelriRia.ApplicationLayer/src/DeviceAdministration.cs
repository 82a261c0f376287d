namespace Ixdalin.Omneo.MelriRia.ApplicationLayer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Ixdalin.Omneo.DataTypes;
    using Ixdalin.Omneo.Helpers;
    using Ixdalin.Omneo.HostInterface.Interfaces;
    using Ixdalin.Omneo.MelriRia.Business.Helpers;
    using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
    using BlockMatrixWorkers = Oca.Occ.ControlClasses.Workers.BlockMatrix;
    using BlockMatrixProxies = Oca.Occ.Proxies.Workers.BlockMatrix;
    using OcaAgents = Oca.Occ.ControlClasses.Agents;
    using Ocf = Oca.Ocf;
    using Ocp1 = Oca.Ocp1;

    /// <summary>
    /// Administration class for MelriRia devices
    /// </summary>
    public class DeviceAdministration : IDisposable
    {
        //------------------------------------------------------------------------------------------
        #region Constants

        /// <summary>
        /// Maximum number of OMNEO device connect threads active at the same time.
        /// </summary>
        private const int NUMBER_OF_CONNECTION_THREADS = 150;

        /// <summary>
        /// Service to browse to find Dante only devices.
        /// </summary>
        private const string DANTE_ONLY_SERVICE = "_netaudio-arc._udp";

        #endregion

        //------------------------------------------------------------------------------------------
        #region Fields

        /// <summary>
        /// Event raised when a OMNEO device which supports OCP.1 is discovered or lost.
        /// </summary>
        public event EventHandler<DeviceInfoEventArgs> OnDeviceChanged;

        /// <summary>
        /// OMNEO device which supports Dante only Service Browser
        /// </summary>
        private Oca.HostInterface.Interfaces.Ocp1ServiceBrowser m_danteOnlyServiceBrowser;

        /// <summary>
        /// Domain Service Browser.
        /// </summary>
        private Oca.HostInterface.Interfaces.Ocp1ServiceBrowser m_domainBrowser;

        /// <summary>
        /// Service Browsers per domain (there could be multiple domains, not in MVP).
        /// </summary>
        private Dictionary<string, Oca.HostInterface.Interfaces.Ocp1ServiceBrowser> m_ocaServiceBrowsers =
            new Dictionary<string, Oca.HostInterface.Interfaces.Ocp1ServiceBrowser>();
        /// <summary>
        /// This lock guards m_ocaServiceBrowsers and, in Terminate, the Dante-only browser.
        /// </summary>
        private object m_serviceBrowsersLocker = new object();

        /// <summary>
        /// Thread pool for connecting and disconnecting to Omneo devices.
        /// </summary>
        private ManagedThreadPool m_threadPool;

        /// <summary>
        /// Local network ONo.
        /// </summary>
        private Oca.Occ.DataTypes.Framework.OcaONo m_networkONo;

        /// <summary>
        /// List of device infos of discovered and connected OMNEO devices.
        /// </summary>
        private static Dictionary<string, OmneoDeviceInfoEventArgs> s_omneoDevices;
        /// <summary>
        /// This lock guards s_omneoDevices and the session fields of its entries. It is static, so
        /// all instances share it.
        /// </summary>
        private static object s_omneoDevicesLocker = new object();

        /// <summary>
        /// List of device infos of discovered Dante only devices.
        /// </summary>
        private static Dictionary<string, DanteDeviceInfoEventArgs> s_danteDevices;
        /// <summary>
        /// This lock guards s_danteDevices and is shared by all instances.
        /// </summary>
        private static object s_danteDevicesLocker = new object();

        /// <summary>
        /// Flag whether administration class is terminating.
        /// </summary>
        private bool m_bTerminating = false;

        /// <summary>
        /// Interface index to use.
        /// </summary>
        private uint m_interfaceIndex;

        /// <summary>
        /// Secure listen socket port.
        /// </summary>
        private ushort m_secureListenSocketPort;

        /// <summary>
        /// Insecure listen socket port.
        /// </summary>
        private ushort m_insecureListenSocketPort;

        /// <summary>
        /// Domain to browse for.
        /// </summary>
        private string m_domain;

        /// <summary>
        /// Whether have presence of ARNI.
        /// </summary>
        private bool m_bHaveArni;

        /// <summary>
        /// PSK to use for connection and authentication.
        /// </summary>
        private List<string> m_configuredPsks = new List<string>();

        /// <summary>
        /// The PSK identity for the current connection
        /// </summary>
        private string m_selectedPsk = OmneoHostInterface.DefaultPskIdentity;

        /// <summary>
        /// Whether to browse ocp.1 only.
        /// </summary>
        private bool m_bSecure;

        /// <summary>
        /// Number of devices found.
        /// </summary>
        private uint m_numberOfFoundOcaDevices;
        private uint m_numberOfFoundDanteOnlyDevices;

        /// <summary>
        /// Number of devices connected to.
        /// </summary>
        private uint m_numberOfConnectedDevices;

        /// <summary>
        /// Own name of this control application.
        /// </summary>
        public static string OWN_NAME = string.Format(CultureInfo.InvariantCulture, "MelriRia@{0}", Environment.MachineName);

        #endregion

        //------------------------------------------------------------------------------------------
        #region Construction

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="networkONo">Network ONo of the local Omneo Ocp1Network</param>
        /// <param name="interfaceIndex">Interface index.</param>
        /// <param name="domain">Domain.</param>
        /// <param name="securePort">Listen port for secure connection.</param>
        /// <param name="insecurePort">Listen port for insecure connection.</param>
        /// <param name="configFileName">Configuration file with the PSK identities.</param>
        public DeviceAdministration(
            Oca.Occ.DataTypes.Framework.OcaONo networkONo,
            uint interfaceIndex,
            string domain,
            ushort securePort,
            ushort insecurePort,
            string configFileName)
        {
            // A null domain is rejected, and so is an invalid network ONo.
            if (null == domain)
            {
                throw new ArgumentNullException("domain");
            }

            if (Oca.Occ.DataTypes.Framework.OcaONo.Invalid == networkONo)
            {
                throw new ArgumentOutOfRangeException("networkONo");
            }

            m_interfaceIndex = interfaceIndex;
            m_secureListenSocketPort = securePort;
            m_insecureListenSocketPort = insecurePort;
            // This is a case-insensitive substring test. A domain containing DomainPostfix is kept
            // and enables ARNI. Any other value is replaced by the local registration domain.
            if (!domain.ToUpperInvariant().Contains(OmneoArniAgent.DomainPostfix.ToUpperInvariant()))
            {
                m_domain = Ocp1.Ocp1Network.LocalRegistrationDomain;
                m_bHaveArni = false;
            }
            else
            {
                m_domain = domain;
                m_bHaveArni = true;
            }

            // Any PSK already stored under the default identity is removed first, so afterwards
            // that identity holds the factory default.
            byte[] psk = Oca.HostInterface.Interfaces.OcfHostInterface.Instance.GetPsk(OmneoHostInterface.DefaultPskIdentity);
            if (psk != null)
            {
                Oca.HostInterface.Interfaces.OcfHostInterface.Instance.RemovePsk(OmneoHostInterface.DefaultPskIdentity, psk);
            }
            Oca.HostInterface.Interfaces.OcfHostInterface.Instance.AddPsk(OmneoHostInterface.DefaultPskIdentity, OmneoHostInterface.GetFactoryDefaultPsk());

            // The file must exist and be readable; otherwise ReadAllLines throws and construction
            // fails.
            string[] lines = File.ReadAllLines(configFileName);
            foreach (string line in lines)
            {
                // Any line containing the key anywhere counts. The value is the text between the
                // first and second '=' and is not trimmed. For example, "PSKIdentityForId1=abc"
                // adds "abc", and "PSKIdentityForId1=a=b" adds "a". Blank values are skipped.
                if (line.Contains("PSKIdentityForId"))
                {
                    string[] split = line.Split(new char[] { '=' });
                    if (split.Length > 1 && !string.IsNullOrWhiteSpace(split[1]))
                    {
                        m_configuredPsks.Add(split[1]);
                    }
                }
            }

            m_networkONo = networkONo;
        }

        #endregion

        //------------------------------------------------------------------------------------------
        #region Methods

        /// <summary>
        /// Method to set the OmneoOcp1NetworkONo for device infos.
        /// </summary>
        /// <param name="unique">Unique key.</param>
        /// <param name="networkONo">Network ONo.</param>
        public static void SetOmneoOcp1NetworkONo(string unique, Oca.Occ.DataTypes.Framework.OcaONo networkONo)
        {
            // This is valid only between Initialize and Terminate, while the table exists. An
            // unknown key is ignored.
            Monitor.Enter(s_omneoDevicesLocker);
            try
            {
                if (s_omneoDevices.ContainsKey(unique))
                {
                    OmneoDeviceInfoEventArgs deviceInfo = s_omneoDevices[unique];
                    deviceInfo.RemoteNetworkONo = networkONo;
                }
            }
            finally
            {
                Monitor.Exit(s_omneoDevicesLocker);
            }
        }

        /// <summary>
        /// Method to set the network Dante ONo for device infos.
        /// </summary>
        /// <param name="unique">Unique key.</param>
        /// <param name="networkONo">Network Dante ONo.</param>
        public static void SetNetworkDanteONo(string unique, Oca.Occ.DataTypes.Framework.OcaONo networkONo)
        {
            Monitor.Enter(s_omneoDevicesLocker);
            try
            {
                if (s_omneoDevices.ContainsKey(unique))
                {
                    OmneoDeviceInfoEventArgs deviceInfo = s_omneoDevices[unique];
                    if (null != deviceInfo)
                    {
                        deviceInfo.RemoteNetworkDanteONo = networkONo;
                    }
                }
            }
            finally
            {
                Monitor.Exit(s_omneoDevicesLocker);
            }
        }

        /// <summary>
        /// Method to set the device type for device infos.
        /// </summary>
        /// <param name="unique">Unique key.</param>
        /// <param name="type">Type of the OMNEO device.</param>
        public static void SetOmneoOcp1DeviceType(string unique, OmneoDeviceType type)
        {
            Monitor.Enter(s_omneoDevicesLocker);
            try
            {
                if (s_omneoDevices.ContainsKey(unique))
                {
                    OmneoDeviceInfoEventArgs deviceInfo = s_omneoDevices[unique];
                    if (null != deviceInfo)
                    {
                        deviceInfo.DeviceType = type;
                    }
                }
            }
            finally
            {
                Monitor.Exit(s_omneoDevicesLocker);
            }
        }

        /// <summary>
        /// Method to convert the string to a byte array.
        /// </summary>
        /// <param name="byteString">String to convert.</param>
        /// <returns>Byte array with raw data.</returns>
        public static byte[] StringToByteArray(string byteString)
        {
            byte[] bytes = null;
            if (!string.IsNullOrEmpty(byteString))
            {
                // Odd lengths are left-padded with '0'. For example, "ABC" becomes "0ABC", giving
                // 2 bytes: 0x0A and 0xBC.
                bytes = new byte[(byteString.Length + 1) / 2];
                string workString = byteString;
                if (!IsEven(byteString.Length))
                {
                    workString = "0" + byteString;
                }

                bool isValid = true;
                for (int index = 0; index < workString.Length / 2; index++)
                {
                    byte b = 0;
                    if (byte.TryParse(workString.Substring(index * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                    {
                        bytes[index] = b;
                    }
                    else
                    {
                        // One pair that is not hex makes the whole result null. Null or empty
                        // input also gives null.
                        isValid = false;
                    }
                }

                if (!isValid)
                {
                    bytes = null;
                }
            }
            return bytes;
        }

        /// <summary>
        /// Method to enable security.
        /// </summary>
        public void EnableSecurity()
        {
            // Terminate(true) raises removed events for every device and closes all sessions.
            // Initialize then browses with the secure registration type, so every device
            // reconnects from scratch.
            this.Terminate(true);
            this.Initialize(true);
        }

        /// <summary>
        /// Method to disable security.
        /// </summary>
        public void DisableSecurity()
        {
            // This works the same as EnableSecurity, but browsing restarts with the insecure
            // registration type.
            this.Terminate(true);
            this.Initialize(false);
        }

        /// <summary>
        /// Method to initialize OMNEO device browsing for device are on the local segment.
        /// </summary>
        /// <param name="bSecure">Whether to browse ocp.1 only.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool Initialize(bool bSecure)
        {
            // This takes and releases the browser lock at once, only waiting until no other thread
            // holds it.
            lock (m_serviceBrowsersLocker)
            {
            }

            // Start with no success
            bool bInitializeSuccesfull = false;

            // This must be set before the browsers are created, because it selects the secure or
            // insecure registration type.
            m_bSecure = bSecure;

            // Start thread pool with too many threads for Omneo connection
            m_threadPool = new ManagedThreadPool(NUMBER_OF_CONNECTION_THREADS, 0);

            // The device tables are static and replaced here. All instances share the newest ones,
            // and any earlier entries are dropped.
            s_omneoDevices = new Dictionary<string, OmneoDeviceInfoEventArgs>();
            s_danteDevices = new Dictionary<string, DanteDeviceInfoEventArgs>();

            // Register callback for disconnect of sessions
            Ocf.OcaCommandHandlerController.Instance.ConnectionLost += new EventHandler<Ocf.ConnectionLostEventArgs>(this.OnConnectionLost);

            // Start service browsers for the desired domains
            bInitializeSuccesfull = this.AddServiceBrowserForDomain(m_domain);
            // Also always start a service browser for Dante only devices (not supported by MelriRia)
            bInitializeSuccesfull = bInitializeSuccesfull && this.AddDanteOnlyServiceBrowser();

            // The domain browser runs only with ARNI, on the ARNI registration domain. Each domain
            // it announces then gets its own OCA browser.
            if (bInitializeSuccesfull && m_bHaveArni)
            {
                m_domainBrowser = OmneoHostInterface.Instance.RetrieveServiceBrowser();
                // Start browsing for domains
                if (null != m_domainBrowser &&
                    m_domainBrowser.Browse(m_interfaceIndex, OmneoArniAgent.OmneoDomainServiceType, OmneoArniAgent.ArniERegistrationDomain, true) == Oca.HostInterface.Interfaces.ZeroConfStatusCode.SUCCESS)
                {
                    // Register callback 
                    m_domainBrowser.ServiceBrowseReply += new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnDomainServiceBrowseReply);
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Started browsing for domains");
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Failed to start browsing");
                    // On failure the browser is torn down and cleared, so Terminate skips it.
                    if (null != m_domainBrowser)
                    {
                        m_domainBrowser.Terminate(false);
                        m_domainBrowser.Dispose();
                    }
                    m_domainBrowser = null;
                    bInitializeSuccesfull = false;
                }
            }

            return bInitializeSuccesfull;
        }

        /// <summary>
        /// Method to terminate.
        /// </summary>
        /// <param name="cleanup">Whether to (also) perform cleanup.</param>
        public void Terminate(bool cleanup)
        {
            // This guards against re-entry. The flag also stops RunConnect from raising arrival
            // events during shutdown, and it is cleared only after all cleanup.
            if (!m_bTerminating)
            {
                // Remember our status
                m_bTerminating = true;

                // Stop service browser for domain service
                if (null != m_domainBrowser)
                {
                    m_domainBrowser.ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(this.OnDomainServiceBrowseReply);
                    m_domainBrowser.PreTerminate();
                    m_domainBrowser.Terminate(false);
                    m_domainBrowser.Dispose();
                    m_domainBrowser = null;
                }

                // Stop all service browsers for Omneo OCA devices
                lock (m_serviceBrowsersLocker)
                {
                    foreach (Oca.HostInterface.Interfaces.Ocp1ServiceBrowser serviceBrowser in m_ocaServiceBrowsers.Values)
                    {
                        serviceBrowser.ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(this.OnOcaServiceBrowseReply);
                        // The browsers are only pre-terminated here, so no new replies arrive
                        // while the pool drains. Their full Terminate and Dispose come after the
                        // device infos have been disposed, since those hold services the browsers
                        // handed out.
                        serviceBrowser.PreTerminate();
                    }

                    // Stop the Dante service browser
                    if (null != m_danteOnlyServiceBrowser)
                    {
                        m_danteOnlyServiceBrowser.ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(this.OnDanteOnlyDeviceServiceBrowseReply);
                        m_danteOnlyServiceBrowser.PreTerminate();
                    }
                }

                // This polls every 100 ms with no timeout. Terminate blocks as long as any pooled
                // connect is still waiting on a result.
                while (!m_threadPool.CanTerminate())
                {
                    // We cannot abort threads in a controlled manner in .Net
                    // because we do not control which commands are executed.
                    // The "CanTerminate" flag is used to indicate when threads
                    // are done and do no longer never wait for a result on something.
                    System.Threading.Thread.Sleep(100);
                }

                // Disable callback for disconnects
                Ocf.OcaCommandHandlerController.Instance.ConnectionLost -= new EventHandler<Ocf.ConnectionLostEventArgs>(this.OnConnectionLost);

                // Shudown thread pool (would (willingly) abort active threads)
                if (null != m_threadPool)
                {
                    // The pool is shut down only after CanTerminate, so no connect thread can
                    // still add entries.
                    m_threadPool.Terminate();
                    m_threadPool.Dispose();
                    m_threadPool = null;
                }

                // Disconnect all device sessions and cleanup device infos
                lock (s_omneoDevicesLocker)
                {
                    foreach (OmneoDeviceInfoEventArgs deviceInfoEventArgs in s_omneoDevices.Values)
                    {
                        deviceInfoEventArgs.Added = false;
                        // The session ID is copied before being cleared. Subscribers of the
                        // removed event then see an unconnected, not-added device, while the real
                        // session still gets closed.
                        Oca.Occ.DataTypes.Framework.OcaSessionID sessionID = deviceInfoEventArgs.SessionID;
                        deviceInfoEventArgs.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                        Ocf.OcaCommandHandlerController.Instance.Disconnect(sessionID);
                        // With cleanup false, the devices are dropped without removed events.
                        if (cleanup)
                        {
                            // Raise event device changed (removed)
                            if (null != this.OnDeviceChanged)
                            {
                                this.OnDeviceChanged(this, deviceInfoEventArgs);
                            }
                        }
                        // The entry owns its service object.
                        deviceInfoEventArgs.Service.Dispose();
                    }
                    s_omneoDevices.Clear();
                    // The table stays null until the next Initialize, and the static setters and
                    // handlers need it.
                    s_omneoDevices = null;
                }

                // Cleanup device infos
                lock (s_danteDevicesLocker)
                {
                    foreach (DanteDeviceInfoEventArgs danteDeviceInfoEventArgs in s_danteDevices.Values)
                    {
                        danteDeviceInfoEventArgs.Added = false;
                        if (cleanup)
                        {
                            // Raise event device changed (removed)
                            if (null != this.OnDeviceChanged)
                            {
                                this.OnDeviceChanged(this, danteDeviceInfoEventArgs);
                            }
                        }
                        danteDeviceInfoEventArgs.Service.Dispose();
                    }
                    s_danteDevices.Clear();
                    s_danteDevices = null;
                }

                // Cleanup service browsers per domain
                lock (m_serviceBrowsersLocker)
                {
                    foreach (Oca.HostInterface.Interfaces.Ocp1ServiceBrowser serviceBrowser in m_ocaServiceBrowsers.Values)
                    {
                        serviceBrowser.Terminate(false);
                        serviceBrowser.Dispose();
                    }
                    m_ocaServiceBrowsers.Clear();

                    // Stop the Dante service browser
                    if (null != m_danteOnlyServiceBrowser)
                    {
                        m_danteOnlyServiceBrowser.Terminate(false);
                        m_danteOnlyServiceBrowser.Dispose();
                        m_danteOnlyServiceBrowser = null;
                    }
                }

                // Clear flags
                m_bTerminating = false;
                // The counters restart at zero for the next Initialize.
                m_numberOfFoundOcaDevices = 0;
                m_numberOfConnectedDevices = 0;
                m_numberOfFoundDanteOnlyDevices = 0;
            }
        }

        /// <summary>
        /// Method to reconfirm a Dante service.
        /// </summary>
        /// <param name="deviceName">Name of the device</param>
        public void ReconfirmDanteService(string deviceName)
        {
            // This does nothing while the Dante-only browser is not running.
            if (null != m_danteOnlyServiceBrowser)
            {
                m_danteOnlyServiceBrowser.ReconfirmService(deviceName);
            }
        }

        /// <summary>
        /// Method to dispose itself.
        /// </summary>
        public void Dispose()
        {
            // Clean up
            this.Dispose(true);

            // Make sure we don't finalize
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method to dispose itself.
        /// </summary>
        /// <param name="disposing">When true data may be disposed, otherwise only unmanaged data may be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed resources.
            if (disposing)
            {
                // Only the pool is released here; browsers, sessions and device tables are left to
                // Terminate.
                if (null != m_threadPool)
                {
                    m_threadPool.Dispose();
                    m_threadPool = null;
                }
            }
        }

        /// <summary>
        /// Helper method to add a service browser for a do main.
        /// </summary>
        /// <param name="domain">Domain (e.g. local. , ._arni._sub.local. , ._arni._sub.<domain>. , ...)</param>
        /// <returns>True for success, false otherwise</returns>
        private bool AddServiceBrowserForDomain(string domain)
        {
            bool bSuccess = false;
            lock (m_serviceBrowsersLocker)
            {
                // A domain that is already browsed returns false without creating a second
                // browser.
                if (!m_ocaServiceBrowsers.ContainsKey(domain))
                {
                    // Start browsing for the service
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Start adding service browser for domain {0}", domain);

                    Oca.HostInterface.Interfaces.Ocp1ServiceBrowser serviceBrowser = OmneoHostInterface.Instance.RetrieveServiceBrowser();
                    if (null != serviceBrowser)
                    {
                        // Register callback 
                        serviceBrowser.ServiceBrowseReply += new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnOcaServiceBrowseReply);

                        if (serviceBrowser.Browse(
                                m_interfaceIndex,
                                m_bSecure ? Ocp1.Ocp1Network.SecureRegistrationType : Ocp1.Ocp1Network.InsecureRegistrationType,
                                domain,
                                true) == Oca.HostInterface.Interfaces.ZeroConfStatusCode.SUCCESS)
                        {
                            bSuccess = true;
                            // Only browsers that started successfully are stored in the map;
                            // failed ones are unsubscribed and torn down.
                            m_ocaServiceBrowsers.Add(domain, serviceBrowser);
                        }
                        else
                        {
                            Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Failed to start OCA browsing");
                            serviceBrowser.ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnOcaServiceBrowseReply);
                            serviceBrowser.Terminate(false);
                            serviceBrowser.Dispose();
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Helper method to add a service browser to look for only Dante devices.
        /// </summary>
        /// <returns>True for success, false otherwise</returns>
        private bool AddDanteOnlyServiceBrowser()
        {
            bool bSuccess = false;

            // was not already started for the local register and browse domain
            if (null == m_danteOnlyServiceBrowser)
            {
                // This always browses the local registration domain, also with ARNI. It returns
                // false when a browser already exists.
                m_danteOnlyServiceBrowser = OmneoHostInterface.Instance.RetrieveServiceBrowser();
                if (null != m_danteOnlyServiceBrowser)
                {
                    // Register callback 
                    m_danteOnlyServiceBrowser.ServiceBrowseReply += new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnDanteOnlyDeviceServiceBrowseReply);

                    if (m_danteOnlyServiceBrowser.Browse(
                            m_interfaceIndex,
                            DANTE_ONLY_SERVICE,
                            Ocp1.Ocp1Network.LocalRegistrationDomain,
                            true) == Oca.HostInterface.Interfaces.ZeroConfStatusCode.SUCCESS)
                    {
                        bSuccess = true;
                    }
                    else
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Failed to start Dante only browsing");
                        m_danteOnlyServiceBrowser.ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnDanteOnlyDeviceServiceBrowseReply);
                        m_danteOnlyServiceBrowser.Terminate(false);
                        m_danteOnlyServiceBrowser.Dispose();
                        // The browser is cleared on failure, so the next Initialize creates a new
                        // one.
                        m_danteOnlyServiceBrowser = null;
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Helper method to remove a service browser for a do main.
        /// </summary>
        /// <param name="domain">Domain (e.g. local. , ._arni._sub.local. , ._arni._sub.<domain>. , ...)</param>
        private void RemoveServiceBrowserForDomain(string domain)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(m_serviceBrowsersLocker, ref lockTaken);

                // Stop browsing for the service
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Start removing service browser for domain {0}", domain);

                // For an unknown domain, nothing is removed.
                if (m_ocaServiceBrowsers.ContainsKey(domain))
                {
                    m_ocaServiceBrowsers[domain].ServiceBrowseReply -= new EventHandler<Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs>(OnOcaServiceBrowseReply);
                    m_ocaServiceBrowsers[domain].Terminate(true);
                    m_ocaServiceBrowsers[domain].Dispose();
                    m_ocaServiceBrowsers.Remove(domain);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_serviceBrowsersLocker);
                }
            }
        }

        /// <summary>
        /// Method to check if a number is an even number.
        /// </summary>
        /// <param name="number">Number to check</param>
        /// <returns>True is number is an even number, otherwise false</returns>
        private static bool IsEven(int number)
        {
            return ((number % 2) == 0);
        }

        /// <summary>
        /// Method to handle service browsing reply events for Dante only devices.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDanteOnlyDeviceServiceBrowseReply(object sender, Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs e)
        {
            // On arrival device of devices on arrival MelriRia can connect and disconnect from...
            if (e.ServiceAdded)
            {
                // Reply service (so service browser object is still referenced)
                e.KeepsServiceReference = true;

                // This counter is changed outside the lock.
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                        "Service added for {0} (at {1}/{2}:{3} interface {4}, browsed count {5})",
                        e.Service.FullName,
                        e.Service.HostName,
                        e.Service.HostIpAddress,
                        e.Service.Port,
                        e.Service.InterfaceIndex,
                        ++m_numberOfFoundDanteOnlyDevices);
            }
            else
            {
                // If a device on the domain goes shut-down, it cannot be disconnected... just remove the device from the list
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                        "Service lost for {0} (at {1}/{2}:{3} interface {4}, browsed count {5})",
                        e.Service.FullName,
                        e.Service.HostName,
                        e.Service.HostIpAddress,
                        e.Service.Port,
                        e.Service.InterfaceIndex,
                        --m_numberOfFoundDanteOnlyDevices);
            }

            bool lockTaken = false;
            try
            {
                // Lock for modifications to local data base
                Monitor.Enter(s_danteDevicesLocker, ref lockTaken);

                // With ARNI the host name is rebuilt from its first label and the browse domain,
                // ending in a dot. For example, "amp1.local." becomes "amp1." plus m_domain, plus
                // "." if m_domain lacks one. Without ARNI the name stays as browsed.
                string deviceHostName = e.Service.HostName;
                if (m_bHaveArni)
                {
                    // Remove the domain postfix e.g. remove local. when using ARNI e
                    string[] nameSplit = deviceHostName.Split(new char[] { '.' });
                    deviceHostName = nameSplit[0] + "." + m_domain;
                    if (!m_domain.EndsWith("."))
                    {
                        deviceHostName += ".";
                    }
                }

                string deviceUnique = DeviceInfoEventArgs.GetUnique(deviceHostName);
                DanteDeviceInfoEventArgs deviceInfo = null;
                // A repeated add, or the loss of an unknown device, leaves deviceInfo null. The
                // event below is still raised, with null arguments.
                if (e.ServiceAdded)
                {
                    // Create device info if it is new
                    if (!s_danteDevices.ContainsKey(deviceUnique))
                    {
                        // Generate guid
                        Guid serviceGuid = GuidGenerator.RetrieveGuid(deviceUnique);
                        // Store
                        deviceInfo = new DanteDeviceInfoEventArgs(
                                e.Service,
                                e.ServiceAdded,
                                sender as Oca.HostInterface.Interfaces.Ocp1ServiceBrowser,
                                serviceGuid);

                        s_danteDevices.Add(deviceUnique, deviceInfo);
                    }
                }
                else if (s_danteDevices.ContainsKey(deviceUnique))
                {
                    // Remove device info when it is lost
                    deviceInfo = s_danteDevices[deviceUnique];
                    // The device is marked removed before the event, so subscribers see a
                    // departure.
                    deviceInfo.Added = false;
                    s_danteDevices.Remove(deviceUnique);
                    // Release guid
                    GuidGenerator.ReleaseGuid(e.Service.Name);
                }

                // Raise event device changed (came or went)
                if (null != this.OnDeviceChanged)
                {
                    // The event is raised with s_danteDevicesLocker held, so handlers run under
                    // that lock.
                    this.OnDeviceChanged(this, deviceInfo);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(s_danteDevicesLocker);
                }
            }
        }

        /// <summary>
        /// Method to handle service browsing reply events.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnOcaServiceBrowseReply(object sender, Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs e)
        {
            // On arrival device of devices on arrival MelriRia can connect and disconnect from...
            if (e.ServiceAdded)
            {
                 // Reply service (so service browser object is still referenced)
                e.KeepsServiceReference = true;

                // Check if the connection needs to be done for us:
                //      if we keep a reference to e.Service we need to run in our control thread ...
                m_threadPool.Execute(RunConnect, new object[] { sender, e });

                // The connect runs on the pool, so this callback returns at once, and
                // KeepsServiceReference keeps the service for it. The counter is changed outside
                // any lock.
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                        "{0} Service added for {1} (at {2}/{3}:{4} interface {5}, browsed count {6})",
                        DeviceInfoEventArgs.GetUnique(e.Service.HostName),
                        e.Service.FullName,
                        e.Service.HostName,
                        e.Service.HostIpAddress,
                        e.Service.Port,
                        e.Service.InterfaceIndex,
                        ++m_numberOfFoundOcaDevices);
            }
            else
            {
                // If a device on the domain goes shut-down, it cannot be disconnected... just remove the device from the list
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                       "{0} Service lost for {1} (at {2}/{3}:{4} interface {5}, browsed count {6})",
                       DeviceInfoEventArgs.GetUnique(e.Service.HostName),
                       e.Service.FullName,
                       e.Service.HostName,
                       e.Service.HostIpAddress,
                       e.Service.Port,
                       e.Service.InterfaceIndex,
                       --m_numberOfFoundOcaDevices);

                // A lost service only marks the entry; the entry stays in the dictionary with its
                // session. RunConnect uses that mark to accept a renamed service for the same
                // host. The entry is removed in OnConnectionLost.
                string deviceUnique = DeviceInfoEventArgs.GetUnique(e.Service.HostName);
                lock (s_omneoDevicesLocker)
                {
                    if (s_omneoDevices.ContainsKey(deviceUnique))
                    {
                        s_omneoDevices[deviceUnique].ReportServiceLost();
                    }
                }
            }
        }

        /// <summary>
        /// Method to handle domain service browsing reply events.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDomainServiceBrowseReply(object sender, Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs e)
        {
            // On arrival device of devices on arrival MelriRia can connect and disconnect from...
            if (e.ServiceAdded)
            {
                // Each announced domain gets its own OCA browser for "<name>.<DomainPostfix>".
                // AddServiceBrowserForDomain ignores a repeat. Lost domains are not handled, so
                // their browsers last until Terminate.
                AddServiceBrowserForDomain(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", e.Service.Name, OmneoArniAgent.DomainPostfix));
            }
        }

        /// <summary>
        /// Method to run the connection.
        /// </summary>
        /// <param name="info">Generic info</param>
        private void RunConnect(object[] info)
        {
            // info is built by OnOcaServiceBrowseReply as { browser, reply args }.
            Oca.HostInterface.Interfaces.Ocp1ServiceBrowser serviceBrowser = info[0] as Oca.HostInterface.Interfaces.Ocp1ServiceBrowser;
            Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs serviceBrowseReplyEventArgs = info[1] as Oca.HostInterface.Interfaces.ServiceBrowseReplyEventArgs;

            bool bFailedToFind = true;
            string unique = DeviceInfoEventArgs.GetUnique(serviceBrowseReplyEventArgs.Service.HostName);

            bool bConnectAllowed = false;
            bool lockTaken = false;
            Oca.Occ.DataTypes.OcaString pskIdentity;
            Oca.Occ.DataTypes.Framework.OcaSessionID sessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
            OmneoDeviceInfoEventArgs deviceInfo = null;
            try
            {
                Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                // There is one entry per host, keyed by the unique derived from the host name. A
                // new host gets a fresh entry and GUID. A reply with the same service name reuses
                // the entry. A different name counts as a rename only when the old service was
                // reported lost. Otherwise a second OCA service on the same host is ignored, and
                // no event is raised for it.
                if (!s_omneoDevices.ContainsKey(unique))
                {
                    // Generate guid
                    Guid serviceGuid = GuidGenerator.RetrieveGuid(unique);

                    // Create device info
                    deviceInfo = new OmneoDeviceInfoEventArgs(
                        serviceBrowseReplyEventArgs.Service,
                        Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid,
                        m_selectedPsk,
                        serviceGuid);
                    s_omneoDevices.Add(unique, deviceInfo);
                }
                else if (serviceBrowseReplyEventArgs.Service.Name == s_omneoDevices[unique].Service.Name)
                {
                    deviceInfo = s_omneoDevices[unique];
                }
                else if (s_omneoDevices[unique].ServiceLost)
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Rename spotted, old {0} new {1}", s_omneoDevices[unique].Service.Name, serviceBrowseReplyEventArgs.Service.Name);
                    s_omneoDevices[unique].Service = serviceBrowseReplyEventArgs.Service;
                    deviceInfo = s_omneoDevices[unique];
                }
                else
                {
                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("Multiple OCA devices found on one host which MelriRia does not support, ignoring {0} (keeping {1})", serviceBrowseReplyEventArgs.Service.Name, s_omneoDevices[unique].Service.Name);
                    return;
                }

                // Parse the TXT record for the description (includes unique device id)
                foreach (string txtRecord in serviceBrowseReplyEventArgs.Service.TxtRecord)
                {
                    // The first TXT record starting with MODELGUID, in any case, is used. The text
                    // after the first '=' is parsed as hex, so "modelguid=1A2B" gives 0x1A2B. If
                    // parsing fails, ModelGUID keeps its old value and the remaining records are
                    // not looked at.
                    if (txtRecord.ToUpperInvariant().StartsWith("MODELGUID"))
                    {
                        string[] split = txtRecord.Split(new char[] { '=' });
                        ulong modelGUID;

                        if (!ulong.TryParse(split[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out modelGUID))
                        {
                            break;
                        }
                        deviceInfo.ModelGUID = new Oca.Occ.DataTypes.Management.OcaModelGUID((Oca.Occ.DataTypes.OcaUint64)modelGUID);

                        break;
                    }
                }

                // These values are copied under the lock. The slow connect below runs without it,
                // so later decisions use these copies, not the live entry.
                bConnectAllowed = deviceInfo.ConnectAllowed;
                sessionID = deviceInfo.SessionID;

                // Every reply refreshes the identity, so an existing entry picks up the currently
                // selected PSK.
                deviceInfo.PskIdentity = m_selectedPsk;
                // convert psk identity to an ocastring type.
                pskIdentity = new Oca.Occ.DataTypes.OcaString(m_selectedPsk);

            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(s_omneoDevicesLocker);
                }
            }

            // If this is one of local devices connect with the secure connection (do not connect back over the network)
            Oca.Occ.DataTypes.OcaString deviceName;
            Oca.Occ.ControlClasses.Managers.OcaDeviceManager.Instance.GetDeviceName(out deviceName);

            // A service is taken as this application itself when three things hold. Its name
            // contains our device name, its host name contains the machine name, and its port is
            // one of our own listen ports. It then gets the Local session instead of a network
            // connection, and no failed attempt is recorded.
            if (serviceBrowseReplyEventArgs.Service.Name.Contains(deviceName.Value) &&
                serviceBrowseReplyEventArgs.Service.HostName.Contains(Environment.MachineName) &&
                (serviceBrowseReplyEventArgs.Service.Port == m_insecureListenSocketPort ||
                 serviceBrowseReplyEventArgs.Service.Port == m_secureListenSocketPort))
            {
                Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("{0} Local device detected {1}...", unique, serviceBrowseReplyEventArgs.Service.Name);
                lockTaken = false;
                try
                {
                    Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                    deviceInfo.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Local;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(s_omneoDevicesLocker);
                    }
                }
                bFailedToFind = false;
            }
            else
            {
                if (bConnectAllowed)
                {
                    // Open connection if it is the first connection
                    if (sessionID == Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("{0} Try to connect to device {1}...", unique, serviceBrowseReplyEventArgs.Service.Name);

                        // The start time is kept only to log how long the connect took.
                        DateTime before = DateTime.Now;
                        // The registration type decides the session kind. Insecure types connect
                        // without PSK and with an empty identity; all others connect secured with
                        // the selected PSK identity.
                        if (serviceBrowseReplyEventArgs.Service.RegistrationType.StartsWith(Ocp1.Ocp1Network.InsecureRegistrationType, StringComparison.OrdinalIgnoreCase))
                        {
                            sessionID = Ocf.OcaCommandHandlerController.Instance.Connect(
                                m_networkONo,
                                new Ocp1.Ocp1ConnectParameters(
                                    new Oca.Occ.DataTypes.OcaString(serviceBrowseReplyEventArgs.Service.HostName),
                                    (Oca.Occ.DataTypes.OcaUint16)serviceBrowseReplyEventArgs.Service.Port,
                                    Oca.HostInterface.Interfaces.SocketNetworkProtocolType.Tcp,
                                    serviceBrowser,
                                    new Oca.Occ.DataTypes.OcaString(serviceBrowseReplyEventArgs.Service.HostName),
                                    (Oca.Occ.DataTypes.OcaBoolean)false,
                                    new Oca.Occ.DataTypes.OcaString(string.Empty)));
                        }
                        else
                        {
                            sessionID = Ocf.OcaCommandHandlerController.Instance.Connect(
                                m_networkONo,
                                new Ocp1.Ocp1ConnectParameters(
                                        new Oca.Occ.DataTypes.OcaString(serviceBrowseReplyEventArgs.Service.HostName),
                                        (Oca.Occ.DataTypes.OcaUint16)serviceBrowseReplyEventArgs.Service.Port,
                                        Oca.HostInterface.Interfaces.SocketNetworkProtocolType.Tcp,
                                        serviceBrowser,
                                        new Oca.Occ.DataTypes.OcaString(serviceBrowseReplyEventArgs.Service.HostName),
                                        (Oca.Occ.DataTypes.OcaBoolean)true,
                                        pskIdentity));
                        }
                        // This counter is changed outside the lock and only feeds the log lines.
                        if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != sessionID)
                        {
                            ++m_numberOfConnectedDevices;
                        }

                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                            "{0} Connect result {1} to {2}, took {3} ms. Connected count {4}",
                            unique,
                            sessionID,
                            serviceBrowseReplyEventArgs.Service.Name,
                            DateTime.Now.Subtract(before).TotalMilliseconds,
                            m_numberOfConnectedDevices);

                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                            if (s_omneoDevices.ContainsKey(unique))
                            {
                                // Another RunConnect for the same host may have stored a session
                                // while this one connected without the lock. The stored session
                                // wins: the new one is closed, and its ID is replaced so the code
                                // below works on the existing session.
                                if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != deviceInfo.SessionID &&
                                    Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != sessionID)
                                {
                                    // Already connected...
                                    Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                                        "{0} Connection to device {1} already exists (session {2}), disconnecting new session (session {3}).",
                                        unique,
                                        serviceBrowseReplyEventArgs.Service.Name,
                                        deviceInfo.SessionID,
                                        sessionID);
                                    Ocf.OcaCommandHandlerController.Instance.Disconnect(sessionID);
                                    sessionID = deviceInfo.SessionID;
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(s_omneoDevicesLocker);
                            }
                        }

                        if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != sessionID)
                        {
                            deviceInfo.SessionID = sessionID;
                            deviceInfo.Added = true; // (Do not support removing first, then adding of changed data)

                            // Inspect members of the root block
                            BlockMatrixProxies.OcaBlockProxy blockProxyRoot = new BlockMatrixProxies.OcaBlockProxy(sessionID, BlockMatrixWorkers.OcaBlock.RootBlock.ObjectNumber);
                            try
                            {
                                System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.BlockMatrix.OcaBlockMember> members;
                                if (blockProxyRoot.GetMembersRecursive(out members) == Oca.Occ.DataTypes.Framework.OcaStatus.OK)
                                {
                                    bool bDanteFound = false;
                                    bool bMediaClockFound = false;
                                    bool bNetworkFound = false;
                                    bool bOmneoOcp1Found = false;
                                    bool bOcp1NetworkFound = false;
                                    // Only the first member matching each class is kept.
                                    // ContainsClassID also matches derived classes, so a subclass
                                    // earlier in the list takes the slot.
                                    foreach (Oca.Occ.DataTypes.BlockMatrix.OcaBlockMember member in members)
                                    {
                                        Oca.Occ.DataTypes.Framework.OcaClassID classId = member.MemberObjectIdentification.ClassIdentification.ClassID;
                                        if (!bDanteFound && ContainsClassID(classId, OmneoNetworkDante.ClassID))
                                        {
                                            deviceInfo.RemoteNetworkDanteONo = member.MemberObjectIdentification.ONo;
                                            bDanteFound = true;
                                        }
                                        if (!bMediaClockFound && ContainsClassID(classId, OcaAgents.OcaMediaClock.ClassID))
                                        {
                                            deviceInfo.OcaMediaClockONo = member.MemberObjectIdentification.ONo;
                                            bMediaClockFound = true;
                                        }
                                        if (!bNetworkFound && ContainsClassID(classId, OcaAgents.OcaNetworkDante.ClassID))
                                        {
                                            deviceInfo.OcaNetworkDanteONo = member.MemberObjectIdentification.ONo;
                                            bNetworkFound = true;
                                        }
                                        if (!bOmneoOcp1Found && ContainsClassID(classId, OmneoOcp1Network.ClassID))
                                        {
                                            deviceInfo.OmneoOcp1NetworkONo = member.MemberObjectIdentification.ONo;
                                            bOmneoOcp1Found = true;
                                        }
                                        if (!bOcp1NetworkFound && ContainsClassID(classId, OcaAgents.OcaNetwork.ClassID))
                                        {
                                            deviceInfo.OcaNetworkONo = member.MemberObjectIdentification.ONo;
                                            bOcp1NetworkFound = true;
                                        }
                                        // Stop as soon as all five objects have been found.
                                        if (bDanteFound && bMediaClockFound && bNetworkFound && bOmneoOcp1Found && bOcp1NetworkFound)
                                        {
                                            break;
                                        }
                                    }

                                    // OmneoNetworkDante is required. Without it the session is
                                    // closed and cleared, so no arrival event is raised and the
                                    // failure path below records a failed attempt.
                                    if (Oca.Occ.DataTypes.Framework.OcaONo.Invalid == deviceInfo.RemoteNetworkDanteONo)
                                    {
                                        Oca.HostInterface.Interfaces.OcfHostInterface.LogError("Device {0} does not seem to have an OmneoNetworkDante object", serviceBrowseReplyEventArgs.Service.Name);
                                        deviceInfo.StopConnecting();
                                        Ocf.OcaCommandHandlerController.Instance.Disconnect(sessionID);
                                        sessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                                        deviceInfo.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                                    }
                                }
                                else
                                {
                                    // Reading the members failed. As above, the session is dropped
                                    // and the attempt counts as failed.
                                    Ocf.OcaCommandHandlerController.Instance.Disconnect(sessionID);
                                    sessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                                    deviceInfo.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                                }
                            }
                            finally
                            {
                                if (null != blockProxyRoot)
                                {
                                    blockProxyRoot.Dispose();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The device is already connected or local, so only the service object is
                        // swapped. The old one is disposed because the entry owns it.
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                            if (s_omneoDevices.ContainsKey(unique))
                            {
                                s_omneoDevices[unique].Service.Dispose();
                                s_omneoDevices[unique].Service = serviceBrowseReplyEventArgs.Service;
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(s_omneoDevicesLocker);
                            }
                        }
                    }
                }
            }

            // Only when connected raise the event
            {
                lockTaken = false;
                try
                {
                    Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                    // The arrival event is raised only while the entry still exists, holds a
                    // session and no Terminate is running. It is raised with s_omneoDevicesLocker
                    // held, so handlers run under that lock. Monitor is reentrant, so a handler
                    // may call the static setters on the same thread. A handler that waits on
                    // another thread needing this lock would block.
                    if (s_omneoDevices.ContainsKey(unique) &&
                        Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != deviceInfo.SessionID &&
                        !m_bTerminating)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo(
                            "{0} Connected to device {1} (session {2})",
                            unique,
                            serviceBrowseReplyEventArgs.Service.Name,
                            deviceInfo.SessionID);
                        bFailedToFind = false;
                        // Raise event device changed (came)
                        if ((null != this.OnDeviceChanged) && (!m_bTerminating))
                        {
                            this.OnDeviceChanged(this, s_omneoDevices[unique]);
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(s_omneoDevicesLocker);
                    }
                }

                if (bFailedToFind)
                {
                    // A failure is only recorded when a connection was allowed. A connection that
                    // is not allowed ends with no event and no failed attempt.
                    if (bConnectAllowed)
                    {
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogInfo("{0} Failed to connect to device {1}", unique, serviceBrowseReplyEventArgs.Service.Name);
                        lockTaken = false;
                        try
                        {
                            Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                            if (s_omneoDevices.ContainsKey(unique))
                            {
                                deviceInfo.ReportFailedConnectionAttempt();
                                // Any session still stored is closed and cleared, so a later reply
                                // starts with a fresh connect.
                                if (deviceInfo.SessionID != Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid)
                                {
                                    Ocf.OcaCommandHandlerController.Instance.Disconnect(deviceInfo.SessionID);
                                    deviceInfo.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                            {
                                Monitor.Exit(s_omneoDevicesLocker);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper method to check if a class ID is contained within another class ID (so derived from).
        /// </summary>
        /// <param name="searchIn">Class where the search is done in.</param>
        /// <param name="searchFor">Class ID to look for.</param>
        /// <returns>True if class is contained, otherwise false.</returns>
        private static bool ContainsClassID(Oca.Occ.DataTypes.Framework.OcaClassID searchIn, Oca.Occ.DataTypes.Framework.OcaClassID searchFor)
        {
            bool bFound = searchIn.Equals(searchFor);
            // Only an ID with more fields can descend from searchFor. Equal length without
            // equality means no match.
            if (!bFound && (searchIn.FieldCount > searchFor.FieldCount))
            {
                // This walks up the parents while they have at least as many fields as searchFor.
                // For example, a 4-field ID tested against a 2-field one checks its 3-field parent
                // and 2-field grandparent, then stops.
                for (Oca.Occ.DataTypes.Framework.OcaClassID classID = searchIn.Parent; !bFound && (null != classID) && (classID.FieldCount >= searchFor.FieldCount); classID = classID.Parent)
                {
                    bFound = classID.Equals(searchFor);
                }
            }

            return bFound;
        }

        /// <summary>
        /// Method to catch the lost OCA connection event.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnConnectionLost(object sender, Ocf.ConnectionLostEventArgs e)
        {
            // An empty result means no device holds this session, and nothing else happens.
            string deviceUnique = string.Empty;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                foreach (OmneoDeviceInfoEventArgs deviceInfo in s_omneoDevices.Values)
                {
                    if (deviceInfo.SessionID.Equals(e.SessionID))
                    {
                        deviceUnique = deviceInfo.Unique;
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(s_omneoDevicesLocker);
                }
            }

            if (!string.IsNullOrEmpty(deviceUnique))
            {
                // The entry is looked up again in a second lock section because it may have been
                // removed in between. In that case deviceInfo stays null and the event carries
                // null.
                OmneoDeviceInfoEventArgs deviceInfo = null;
                lockTaken = false;
                try
                {
                    Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                    if (s_omneoDevices.ContainsKey(deviceUnique))
                    {
                        deviceInfo = s_omneoDevices[deviceUnique];
                        Oca.HostInterface.Interfaces.OcfHostInterface.LogWarning(
                            "{0} connection loss for device {1} (session {2}, connected count {3})",
                            deviceUnique,
                            deviceInfo.Service.Name,
                            deviceInfo.SessionID,
                            m_numberOfConnectedDevices);
                        --m_numberOfConnectedDevices;

                        deviceInfo.SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
                        deviceInfo.Added = false;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(s_omneoDevicesLocker);
                    }
                }

                // Raise event device changed (lost)
                if (null != this.OnDeviceChanged)
                {
                    // Unlike the other handlers, this event is raised outside the lock, after the
                    // entry was marked unconnected and not added.
                    this.OnDeviceChanged(this, deviceInfo);
                }

                // Disconnect the session (it is already broken, so it will be closed in command handler)
                Ocf.OcaCommandHandlerController.Instance.Disconnect(e.SessionID);

                // Only after the event is the entry removed and its GUID released. The next added
                // reply for the host then creates a new entry.
                lockTaken = false;
                try
                {
                    Monitor.Enter(s_omneoDevicesLocker, ref lockTaken);
                    if (s_omneoDevices.ContainsKey(deviceUnique))
                    {
                        // Release guid
                        GuidGenerator.ReleaseGuid(s_omneoDevices[deviceUnique].Service.Name);

                        s_omneoDevices.Remove(deviceUnique);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(s_omneoDevicesLocker);
                    }
                }
            }
        }

        #endregion
    }
}
