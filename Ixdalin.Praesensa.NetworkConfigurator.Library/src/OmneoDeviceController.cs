/*
 * Finds OCA devices by zero-configuration browsing, connects to each supported device, reports its
 * network interface settings through DeviceInfoReceived, and can write new interface settings back
 * to a device. Initialize brings up the host interfaces and the local OCA objects. StartScan
 * builds the local network object, starts the connect threads and opens service browsers. Browse
 * replies queue connect requests, and the threads drain that queue, open a session and read the
 * device's interfaces. SetDeviceParameters runs on a tracked task that reuses or opens a session,
 * sets the interfaces and sends a reset. StopScan waits for those tasks, joins the threads,
 * disconnects every session and tears the network down before Shutdown ends the host interfaces.
 */
using Ixdalin.Omneo;
using Ixdalin.Omneo.Cryptography;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Windows;
using Oca.HostInterface.Interfaces;
using Oca.HostInterface.Windows;
using Oca.Occ.ControlClasses.Managers;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Managers;
using Oca.Ocf;
using Oca.Ocp1;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    /// <summary>
    /// Omneo device controller class. See IOmneoDeviceController for documentation.
    /// </summary>
    public sealed class OmneoDeviceController : IOmneoDeviceController
    {
        /// <summary>
        /// Separator of address lists reported by a device; GetFirstAddress splits the DNS server
        /// field on it.
        /// </summary>
        private const char ADDRESS_SEPERATOR = ',';
        /// <summary>
        /// These five settings are captured by StartScan and copied into each OmneoConnectInfo when
        /// a device is announced, so every queued connect request carries the security settings of
        /// the scan that produced it.
        /// </summary>
        private bool _secure;
        private bool _useDefaultKey;
        private bool _verbose;
        private string _secureIdentity;
        private string _passPhrase;
        /// <summary>
        /// Null means no interface was chosen, and StartScan then browses on the first interface
        /// that the network object reports.
        /// </summary>
        private uint? _networkInterfaceToUse;
        /// <summary>
        /// Interface index passed to every browser's Browse call. It is set only while StartScan
        /// walks the reported interfaces and is never reset, so if a chosen index is not reported
        /// it keeps its earlier value, which is 0 before any scan.
        /// </summary>
        private uint _networkInterfaceToBrowseOn;
        /// <summary>
        /// Created in Initialize and handed to the matching singleton host interface.
        /// </summary>
        private OcfHostInterfaceWindowsFactory _ocfFactory;
        private Ocp1HostInterfaceWindowsFactory _ocp1Factory;
        private OmneoHostInterfaceWindowsFactory _omneoFactory;
        /// <summary>
        /// The director constructs the builder's objects in Initialize and destructs them in
        /// Shutdown.
        /// </summary>
        private OcaDeviceBuilder _builder;
        private OcaDirector _director;
        /// <summary>
        /// Created for each scan, added to the root block, and disposed in StopScan.
        /// SetDeviceParameters also uses it to send reset messages, so it must exist while an
        /// update runs.
        /// </summary>
        private OmneoOcp1Network _network;
        /// <summary>
        /// Interface list handed to the network object. It holds one entry when an index was chosen
        /// and is otherwise empty.
        /// </summary>
        private List<Ocp1NetworkSystemInterfaceID> _interfaces;
        /// <summary>
        /// Volatile because connect threads, browse callbacks and update paths read it without a
        /// lock. It is true from thread start until StopScan, and it gates the thread loop, the
        /// browse callbacks and the raising of DeviceInfoReceived.
        /// </summary>
        private volatile bool _connectRunning = false;
        /// <summary>
        /// StopScan joins exactly this many entries of _connectThreads by index, so it must equal
        /// the number of threads StartScan adds.
        /// </summary>
        private const int NUMBER_OF_CONNECT_THREADS = 10;
        /// <summary>
        /// Used here only as the target of lock statements. It guards _connectThreads and
        /// _updateDeviceTasks.
        /// </summary>
        private readonly Mutex _criticalSection = new Mutex();
        /// <summary>
        /// Set as the last step of Initialize and cleared by Shutdown. StartScan returns without
        /// doing anything while it is false.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Set at the end of StartScan and cleared at the end of StopScan. StartScan and Shutdown
        /// call StopScan first when it is set.
        /// </summary>
        private bool _scanning;

        /// <summary>
        /// Passed to every OmneoOcp1Network that StartScan creates. Initialize fills it.
        /// </summary>
        private readonly List<OmneoDeviceType> _deviceTypes = new List<OmneoDeviceType>();

        /// <summary>
        /// Maps domain to registration type to browser, with at most one browser for each pair.
        /// Guarded by locking the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, OmneoServiceBrowser>> _browsers = new Dictionary<string, Dictionary<string, OmneoServiceBrowser>>();
        /// <summary>
        /// Maps a service full name to its open session, so ConnectToDevice can reuse a session.
        /// Guarded by locking the dictionary itself, and Disconnect removes an entry by searching
        /// for its session value.
        /// </summary>
        private readonly Dictionary<string, OcaSessionID> _services = new Dictionary<string, OcaSessionID>();
        /// <summary>
        /// Keyed by host name and filled on each successful connect. SetDeviceParameters looks
        /// devices up here, so only hosts connected during the current scan can be updated.
        /// </summary>
        private readonly Dictionary<string, OmneoConnectInfo> _connectionInfos = new Dictionary<string, OmneoConnectInfo>();
        /// <summary>
        /// Producer-consumer queue: browse callbacks enqueue announced devices, the connect threads
        /// dequeue them, and StopScan drains what is left.
        /// </summary>
        private readonly ConcurrentQueue<OmneoConnectInfo> _connectQueue = new ConcurrentQueue<OmneoConnectInfo>();
        private readonly List<Thread> _connectThreads = new List<Thread>();
        /// <summary>
        /// Running SetDeviceParameters tasks keyed by Task.Id. Each task removes its own entry when
        /// it finishes, and StopScan waits on a snapshot of the values.
        /// </summary>
        private readonly Dictionary<int, Task> _updateDeviceTasks = new Dictionary<int, Task>();

        /// <summary>
        /// Given to the local device through SetDeviceName in Initialize.
        /// </summary>
        private static readonly OcaString s_deviceName = new OcaString("NetworkConfigurator");
        /// <summary>
        /// Passed to the OCF factory together with the configuration file name.
        /// </summary>
        private static readonly byte[] s_entropy = { 0x9, 0x8, 0x7, 0x6, 0x5, 0x4, 0x3, 0x2, 0x1, 0x0 };
        /// <summary>
        /// Message buffer size handed to the network object's Initialize.
        /// </summary>
        private static readonly OcaUint32 s_ocp1MessageBufferSize = 8192;
        /// <summary>
        /// Heartbeat, run timeout and maximum local buffer are applied to the command handler
        /// controller in StartScan, before its Initialize call.
        /// </summary>
        private static readonly OcaUint16 s_commandControllerHeartbeatInSeconds = 15;
        private static readonly OcaUint32 s_commandControllerRunTimeout = 1000;
        private static readonly OcaUint32 s_commandControllerMaxLocalBufferSize = 4096;
        /// <summary>
        /// Passed as the network object's expose-own-services argument.
        /// </summary>
        private static readonly OcaBoolean s_exposeOwnServices = false;
        private static readonly OcaBoolean s_lockable = true;
        /// <summary>
        /// Passed for every numeric limit argument of the host interfaces, the director and the
        /// network object's Initialize.
        /// </summary>
        private static readonly ushort s_maximum = 0;
        /// <summary>
        /// The same port goes into the address registered with the reset key and into
        /// SendResetMessageToDevice, so the two always agree.
        /// </summary>
        private static readonly OcaUint16 RESETPORT = 8888;
        private static readonly byte[] RESETKEY = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
        /// <summary>
        /// Multicast group that SetDeviceParameters registers, together with RESETPORT, alongside
        /// each new reset key.
        /// </summary>
        private static readonly string MULTICASTRESETADDRESS = "239.12.34.56";


        /// <summary>
        /// StartScan browses the parent domain only when dnsSuffix ends with this postfix, and
        /// domain announcements are turned into subdomains ending with it.
        /// </summary>
        private static readonly string IXDALIN_DOMAIN_POSTFIX = "ixdalin.omneo";
        private static readonly string ARNI_E_REGISTRATION_DOMAIN = "parent." + IXDALIN_DOMAIN_POSTFIX;
        private static readonly string BONJOURDOMAINSERVICETYPE = "_omneodomain._udp";
        /// <summary>
        /// Domain service type with a trailing dot. Browse replies whose registration type equals
        /// it are treated as domain announcements, and all others as devices.
        /// </summary>
        private static readonly string REG_TYPE_DOMAIN = BONJOURDOMAINSERVICETYPE + ".";

        /// <summary>
        /// Registered with the OCF host interface in Initialize. ConnectToDevice uses this identity
        /// and key unless a secure scan supplies its own passphrase.
        /// </summary>
        private static readonly string s_defaultPskIdentify = "OCA-PSK";
        private static readonly byte[] s_defaultPsk = new byte[512];
        /// <summary>
        /// One object number serves as the local network object's ONo, as the target of the remote
        /// network proxies and as the argument to Connect.
        /// </summary>
        private static readonly OcaONo s_networkONo = 9000;

        /// <summary>
        /// Constructor of Omneo device controller
        /// </summary>
        /// <param name="verbose">enable verbose output to the console</param>
        public OmneoDeviceController(bool verbose)
        {
            // Verbose affects only DeveloperLog; the DeveloperAssert output is written either way.
            _verbose = verbose;
        }

        // Event will be raised if the discovery of a device info was successful. This indicates in
        // the end that the device is still alive.
        /// <summary>
        /// Will be raised if the discovery of a device info was successful. This indicates in
        /// the end that the device is still alive.
        /// </summary>
        public event EventHandler<DeviceInfoReceivedEventArgs> DeviceInfoReceived;

        /// <summary>
        /// Initialize omneo network
        /// </summary>
        public void Initialize()
        {
            // DeveloperAssert only writes to the console and does not stop a repeated call.
            DeveloperAssert(!_initialized);

            // Instantiate host interface factories
            _ocfFactory = new OcfHostInterfaceWindowsFactory(s_entropy, "OmneoHostInterfaceConfig.ini");
            // The OCF factory reads its configuration from an ini file; the other two factories
            // take no arguments.
            _ocp1Factory = new Ocp1HostInterfaceWindowsFactory();
            _omneoFactory = new OmneoHostInterfaceWindowsFactory();
            
            // Initialize host interfaces
            OcfHostInterface.Instance.LogMessage += OnOmneoLogMessage;
            // The log handler is attached before Initialize so that messages raised during
            // start-up already reach DeveloperLog. The host interfaces start in the order OCF,
            // OCP1, OMNEO, and Shutdown terminates them in reverse.
            OcfHostInterface.Instance.Initialize(_ocfFactory, s_maximum, s_maximum, s_maximum, s_maximum);            
            OcfHostInterface.SetLogLevel(LogLevel.Debug);
            Ocp1HostInterface.Instance.Initialize(_ocp1Factory, s_maximum, s_maximum, s_maximum, SupportedIpControlNetwork.IPv6);
            // The default PSK is added once the OCF and OCP1 host interfaces are initialized, so
            // that it is available for later connects.
            OcfHostInterface.Instance.AddPsk(s_defaultPskIdentify, s_defaultPsk);
            OmneoHostInterface.Instance.Initialize(_omneoFactory, s_maximum, s_maximum);

            // Instantiate the device builder
            _builder = new OcaDeviceBuilder();

            // Instantiate the device director
            _director = new OcaDirector(_builder, s_maximum, false, true);

            // Construct OCA objects created by device builder
            _director.ConstructObjects();

            // Name this device something we can identify in the debugger or dump
            OcaDeviceManager.Instance.SetDeviceName(s_deviceName);

            // This type list is handed to every network object created by StartScan.
            _deviceTypes.Add(OmneoDeviceType.Nap);

            // Set last, so a failure in an earlier step leaves the controller uninitialized.
            _initialized = true;
        }

        // This method shuts down the Omneo OCA interface.
        /// <summary>
        /// This method shuts down the Omneo OCA interface.
        /// </summary>
        public void Shutdown()
        {
            // StopScan runs first so the connect threads, browsers and network object are gone
            // before the objects and host interfaces they rely on are destroyed.
            DeveloperAssert(_initialized);

            //if we are busy, stop
            if (_scanning)
            {
                StopScan();
            }

            // After StopScan the connect flag is expected to be false.
            DeveloperAssert(!_connectRunning);
            // Destroy the OCA objects
            _director.DestructObjects();
            
            // Terminate Host-Interfaces
            OmneoHostInterface.Instance.Terminate();
            // Host interfaces are terminated and disposed in the reverse of their initialization
            // order.
            OmneoHostInterface.Instance.Dispose();
            Ocp1HostInterface.Instance.Terminate();
            Ocp1HostInterface.Instance.Dispose();
            OcfHostInterface.Instance.Terminate();
            OcfHostInterface.Instance.Dispose();

            _initialized = false;
        }

        // Sets up the OCA Network object and then initiates zero configuration
        /// <summary>
        /// Sets up the OCA Network object and then initiates zero configuration
        /// </summary>
        /// <param name="networkInterfaceToUse">network interface to use, if not set all available are used</param>
        /// <param name="dnsSuffix">Domain to be browsed.</param>
        public void StartScanUnsecure(uint? networkInterfaceToUse, string dnsSuffix)
        {
            DeveloperAssert(dnsSuffix != null);
            // Insecure scan: the default-key flag and the credentials are unused.
            StartScan(networkInterfaceToUse, dnsSuffix, false, false, null, null);
        }

        // Sets up the OCA Network object and then initiates zero configuration.
        /// <summary>
        /// Sets up the OCA Network object and then initiates zero configuration.
        /// securely using the default key, no need to specify identity and passphrase.
        /// </summary>
        /// <param name="networkInterfaceToUse">network interface to use, if not set all available are used</param>
        /// <param name="dnsSuffix">suffix to use when resolving the domain</param>
        public void StartScanSecureDefault(uint? networkInterfaceToUse, string dnsSuffix)
        {
            DeveloperAssert(dnsSuffix != null);
            // Secure scan with the default identity and key, so no credentials are passed.
            StartScan(networkInterfaceToUse, dnsSuffix, true, true, null, null);
        }

        // Sets up the OCA Network object and then initiates zero configuration
        /// <summary>
        /// Sets up the OCA Network object and then initiates zero configuration.
        /// securely using the provided identity and passphrase
        /// </summary>
        /// <param name="networkInterfaceToUse">network interface to use, if not set all available are used</param>
        /// <param name="dnsSuffix">suffix to use when resolving the domain</param>
        /// <param name="secureIdentity">the identity created when networks are set up using omneo config</param>
        /// <param name="passPhrase">the passphrase created when networks are set up using omneo config</param>
        public void StartScanSecure(uint? networkInterfaceToUse, string dnsSuffix, string secureIdentity, string passPhrase)
        {
            DeveloperAssert(dnsSuffix != null);
            DeveloperAssert(secureIdentity != null);
            DeveloperAssert(passPhrase != null);
            // Secure scan whose PSK is later derived from the passphrase in ConnectToDevice.
            StartScan(networkInterfaceToUse, dnsSuffix, true, false, secureIdentity, passPhrase);
        }

        // Sets up the OCA Network object and then initiates zero configuration.
        private void StartScan(uint? networkInterfaceToUse, string dnsSuffix, bool secure, bool useDefaultKey, string secureIdentity, string passPhrase)
        {
            // An uninitialized controller ignores the call, and _scanning stays false.
            if(!_initialized)
            {
                return;
            }

            // All update tasks from an earlier scan should have finished, because StopScan waits
            // for them.
            DeveloperAssert(_updateDeviceTasks.Count == 0);
            // The new settings are stored before any earlier scan is stopped. StopScan does not
            // read them, so they take effect for the replies of the new browsers.
            _networkInterfaceToUse = networkInterfaceToUse;
            _secure = secure;
            _useDefaultKey = useDefaultKey;
            _secureIdentity = secureIdentity;
            _passPhrase = passPhrase;

            // if we are busy, stop
            if (_scanning)
            {
                StopScan();
            }

            // The threads start before the network and browsers exist. They only poll the queue,
            // which stays empty until a browser replies.
            lock (_criticalSection)
            {
                // Start the OCA connect thread
                _connectRunning = true;

                for (int i = 0; i < NUMBER_OF_CONNECT_THREADS; i++)
                {
                    // Create a thread for connecting to the OCA devices found by zero config
                    Thread thread = new Thread(new ThreadStart(this.Connect));
                    // Each thread is kept so StopScan can join it.
                    _connectThreads.Add(thread);
                    thread.Start();
                }
            }

            // Used to add interfaces to the interface collection
            _interfaces = new List<Ocp1NetworkSystemInterfaceID>();

            // Add the system interface that we want to use, if any
            if (_networkInterfaceToUse != null)
            {
                // With a chosen interface the network object is limited to it; otherwise the list
                // stays empty.
                DeveloperLog("Added selected interface {0}", _networkInterfaceToUse);
                _interfaces.Add(new Ocp1NetworkSystemInterfaceID(_networkInterfaceToUse.Value));
            }

            // An empty advertise list, so this controller registers no services of its own.
            List<string> adversises = new List<string>();

            // Instantiate the network
            _network = new OmneoOcp1Network(s_networkONo, s_lockable, _interfaces, adversises, s_exposeOwnServices, _deviceTypes);

            // This is needed so other objects (like the ResetKey) can see this object
            OcaBlock.RootBlock.AddObject(_network);

            // Initialize it
            if (OcaBoolean.False != _network.Initialize(s_maximum, s_maximum, s_maximum, s_ocp1MessageBufferSize))
            {
                // Startup the network object
                if (OcaStatus.OK == _network.Startup())
                {
                    // Reading the interfaces back serves logging and also picks the browse
                    // interface.
                    ReadOnlyCollection<OcaNetworkSystemInterfaceID> interfaces;
                    // Needed to log interface
                    if (OcaStatus.OK == _network.GetSystemInterfaces(out interfaces))
                    {
                        // Selection example: with a chosen index 3 and reported interfaces 1 and
                        // 3, the loop logs 1, then breaks at 3. With no choice it breaks at
                        // interface 1, the first one reported.
                        foreach (OcaNetworkSystemInterfaceID id in interfaces)
                        {
                            Ocp1NetworkSystemInterfaceID item = Ocp1NetworkSystemInterfaceID.CreateFromBase(id);
                            OcaUint8[] mac = item.MacAddress.GetValue();
                            // The MAC is printed from its first six bytes.
                            DeveloperLog("IfIndex {0}, IP {1}, SubnetMaskLength /{2}, DefaultGateway {3}, DnsServer {4}, DnsDomainName {5}, AdapterSpeed {6}, LinkUp {7}, MAC {8:x2}:{9:x2}:{10:x2}:{11:x2}:{12:x2}:{13:x2}",
                                item.InterfaceIndex,
                                item.IpAddress,
                                item.SubnetMaskLength,
                                item.DefaultGateway,
                                item.DnsServer,
                                item.DnsDomainName,
                                item.AdapterSpeed,
                                item.LinkUp,
                                mac[0],
                                mac[1],
                                mac[2],
                                mac[3],
                                mac[4],
                                mac[5]);

                            // If we did not specify a network interface, find the default one
                            if (_networkInterfaceToUse != null)
                            {
                                // Check if this is our network interface
                                if (item.InterfaceIndex == _networkInterfaceToUse.Value)
                                {
                                    DeveloperLog("Found our network interface of interest, using network interface {0}", item.InterfaceIndex);
                                    _networkInterfaceToBrowseOn = (uint)item.InterfaceIndex;
                                    break;
                                }
                            }
                            else
                            {
                                // Only grab the first network interface
                                DeveloperLog("Found our default network interface, using network interface {0}", item.InterfaceIndex);
                                _networkInterfaceToBrowseOn = (uint)item.InterfaceIndex;
                                break;
                            }
                        }

                        // IMPORTANT: we subscribe to the command handler connection events to handle
                        // any disconnect
                        OcaCommandHandlerController.Instance.ConnectionEstablished += OnConnectionEstablished;
                        // ConnectionLost triggers Disconnect, which removes the lost session from
                        // the service and host maps.
                        OcaCommandHandlerController.Instance.ConnectionLost += OnConnectionLost;
                        OcaCommandHandlerController.Instance.KeepAliveReceived += OnKeepAliveReceived;

                        // We can optionally adjust the heartbeat time
                        DeveloperLog("Keep alive timeout = {0}", OcaCommandHandlerController.Instance.HeartbeatTime);
                        // Timing values are set before the controller's Initialize so that it
                        // starts with them.
                        OcaCommandHandlerController.Instance.HeartbeatTime = s_commandControllerHeartbeatInSeconds;
                        OcaCommandHandlerController.Instance.RunTimeout = s_commandControllerRunTimeout;
                        OcaCommandHandlerController.Instance.Initialize(s_commandControllerMaxLocalBufferSize);

                        // Browse the local registration domain
                        InitializeBrowser(_secure ? Ocp1Network.SecureRegistrationType : Ocp1Network.InsecureRegistrationType, Ocp1HostInterface.LocalRegistrationDomain, true);

                        // The parent domain is browsed only for a suffix that ends with the domain
                        // postfix, compared case-insensitively; a null or empty suffix browses the
                        // local domain alone.
                        if (!String.IsNullOrEmpty(dnsSuffix) && dnsSuffix.EndsWith(IXDALIN_DOMAIN_POSTFIX, StringComparison.OrdinalIgnoreCase))
                        {
                            // Browse OCA-E domain
                            DeveloperLog("OCA Device Discoverer: Initializing domain browser (type={0}, domain={1})", REG_TYPE_DOMAIN, ARNI_E_REGISTRATION_DOMAIN);
                            // Domain replies are read only for their Name, while device replies
                            // are read for HostIpAddress and Port. Device browsers are the ones
                            // opened with resolve set to true.
                            InitializeBrowser(REG_TYPE_DOMAIN, ARNI_E_REGISTRATION_DOMAIN, false);
                        }

                        // The device becomes operational only when every network step succeeded.
                        // StopScan sets it back to ShuttingDown.
                        OcaDeviceManager.Instance.OperationalDeviceState = OcaDeviceManager.OperationalState.Operational;
                    }
                    else
                    {
                        // Failure paths only log and then fall through, and the code below marks
                        // the controller as scanning on every path past the initialized check.
                        DeveloperAssert(false, "Failed to GetSystemInterfaces from network");
                    }
                }
                else
                {
                    DeveloperAssert(false, "Failed to start network");
                }
            }
            else
            {
                DeveloperAssert(false, "Failed to initialize network");
            }

            DeveloperLog("Scanning...");
            // From here on, StartScan and Shutdown will call StopScan before doing more.
            _scanning = true;
        }

        // <summary>
        // Stops the processing and cleans up resources and references.
        // </summary>
        /// <summary>
        /// Stops the processing and cleans up resources and references.
        /// </summary>
        public void StopScan()
        {
            // Stopping when no scan runs is a no-op.
            if(!_scanning)
            {
                return;
            }
            DeveloperLog("Stopping current scan");

            // Clearing the flag first makes browse callbacks ignore new replies and makes each
            // connect thread exit at its next check. The queue is then drained so nothing is left
            // to connect.
            _connectRunning = false;

            // Flush the OCA connect queue
            OmneoConnectInfo connectInfo;
            while (_connectQueue.TryDequeue(out connectInfo)) ;

            // Moves the local device out of Operational, the state StartScan set.
            OcaDeviceManager.Instance.OperationalDeviceState = OcaDeviceManager.OperationalState.ShuttingDown;

            Task[] updateTasks;
            lock (_criticalSection)
            {
                DeveloperLog("Waiting for all update tasks to stop gracefully");
                // The snapshot is taken under the lock and the wait happens outside it, because
                // each update task takes the same lock to remove itself. Waiting while holding the
                // lock would block those tasks.
                updateTasks = new List<Task>(_updateDeviceTasks.Values).ToArray();
            }
            // Returns only when every update task has finished.
            Task.WaitAll(updateTasks);

            lock (_criticalSection)
            {
                // Every task removed itself before completing, so the map should now be empty.
                DeveloperAssert(_updateDeviceTasks.Count == 0);

                DeveloperLog("waiting for all connect threads to stop gracefully");
                // Wait for all connect threads to return
                for (int i = 0; i < NUMBER_OF_CONNECT_THREADS; i++)
                {
                    // Each thread returns after its current connect attempt or its 100 ms sleep,
                    // when it sees the cleared flag.
                    _connectThreads[i].Join();
                    _connectThreads[i] = null;
                }
                // Cleared so the next StartScan can add a fresh set of threads.
                _connectThreads.Clear();
            }

            // The session values are copied because Disconnect removes entries from _services. The
            // lock is re-entrant, so Disconnect's own lock on _services does not block on this
            // thread.
            lock (_services)
            {
                // Disconnect any connected devices
                foreach (OcaSessionID sessionID in new List<OcaSessionID>(_services.Values).ToArray())
                {
                    DeveloperLog("Disconnect session {0}", sessionID);
                    // Also disposes the matching connection info's service and removes that entry.
                    Disconnect(sessionID);
                }

                DeveloperAssert(_services.Count == 0, "Services should be empty!");
            }

            // Teardown takes two passes: every browser is unsubscribed and pre-terminated first,
            // and only then are they terminated and disposed.
            lock (_browsers)
            {
                // First iterate over all known browse domain / registration type tupels and
                // print out our current state
                foreach (string domain in _browsers.Keys)
                {
                    // Are there any device that we are currently browsing for?
                    if (_browsers[domain] != null)
                    {
                        foreach (OmneoServiceBrowser browser in _browsers[domain].Values)
                        {
                            if (browser != null)
                            {
                                // Unregister the browse event handler and pre terminate the browser
                                browser.ServiceBrowseReply -= OnServiceBrowseReply;
                                // Removing the handler first means no further replies reach this
                                // controller during teardown.
                                browser.PreTerminate();
                            }
                        }
                    }
                }

                // ... then iterate over all known browse domain / registration type tupels and
                // terminate and dispose the associated browser instances
                foreach (string domain in _browsers.Keys)
                {
                    // Are there any device that we are currently browsing for?
                    if (_browsers[domain] != null)
                    {
                        foreach (OmneoServiceBrowser browser in _browsers[domain].Values)
                        {
                            if (browser != null)
                            {
                                // Terminated and disposed only after every browser has been
                                // pre-terminated.
                                browser.Terminate(false);
                                browser.Dispose();
                            }
                        }
                    }
                }

                // Cleanup all browse domain / registration type browsers
                _browsers.Clear();
            }

            // Order: command handler shutdown, network shutdown and teardown, removal from the
            // root block, then dispose of both.
            OcaCommandHandlerController.Instance.Shutdown();
            _network.Shutdown();

            // Note that ResetKey lives inside the network object, so no needo to
            // shut resetkey seperately.
            _network.Teardown();

            // Undoes the AddObject performed in StartScan.
            OcaBlock.RootBlock.RemoveObject(_network.ObjectNumber);

            _network.Dispose();
            OcaCommandHandlerController.Instance.Dispose();

            // Disconnect already removed the entries that had sessions; any others are dropped
            // here.
            _connectionInfos.Clear();
            _scanning = false;
        }

        // updates the device parameters according to the given network interfaces
        /// <summary>
        /// updates the device parameters according to the given network interfaces
        /// </summary>
        /// <param name="connectInfo">device to update</param>
        /// <param name="networkInterfaces">network interface settings</param>
        public DeviceUpdateEnum SetDeviceParameters(ConnectInfo connectInfo, List<NetworkInterface> networkInterfaces)
        {
            // Returned unchanged when the host is not known from the current scan.
            DeviceUpdateEnum result = DeviceUpdateEnum.ConnectionFailure;
            OmneoConnectInfo omneoConnectInfo = null;
            lock (_connectionInfos)
            {
                // A host is present only if a connect succeeded since the last StopScan, which
                // clears this map.
                if (_connectionInfos.ContainsKey(connectInfo.Hostname))
                {
                    omneoConnectInfo = _connectionInfos[connectInfo.Hostname];
                }
            }
            if (omneoConnectInfo != null)
            {
                // The work runs on a task that is registered in _updateDeviceTasks, so StopScan
                // waits for it. The caller still blocks on its Result.
                var updateTask = Task<DeviceUpdateEnum>.Factory.StartNew(() =>
                    {
                        // Reuses the session opened during discovery when _services still holds
                        // it; otherwise a new connect is made.
                        OcaSessionID sessionId = ConnectToDevice(omneoConnectInfo);
                        // Ok unless a later step replaces it.
                        result = DeviceUpdateEnum.Ok;
                        if (sessionId != OcaSessionID.Invalid)
                        {
                            List<OcaNetworkSystemInterfaceID> ifacesToSetAtDevice = new List<OcaNetworkSystemInterfaceID>();
                            OcaNetworkProxy ocaNetworkProxy = new OcaNetworkProxy(sessionId, s_networkONo);
                            bool breakOut = false;
                            // Every requested interface is converted first. For example, LinkLocal
                            // maps to STATICLINKLOCAL, which neither case handles, so the loop
                            // stops and the method returns InvalidParameter without sending
                            // anything.
                            foreach (NetworkInterface iface in networkInterfaces)
                            {
                                Ocp1IPParametersType networkType = ConvertNetworkMode(iface.Mode);
                                Ocp1NetworkSystemInterfaceID ifaceToSetAtDevice = null;
                                switch (networkType)
                                {
                                    // DHCP sends only the interface index, with blank address
                                    // fields and a zero mask length.
                                    case
                                        Ocp1IPParametersType.IPPARAMETERSTYPE_AUTODHCP:
                                        ifaceToSetAtDevice = new Ocp1NetworkSystemInterfaceID(iface.InterfaceIndex, new OcaString(string.Empty),
                                            (byte)0, new OcaString(string.Empty), new OcaString(string.Empty), new OcaString(string.Empty), true, 0UL,
                                                Ocp1IPParametersType.IPPARAMETERSTYPE_AUTODHCP, new OcaBlobFixedLen((ushort)6, new byte[6]));
                                        break;
                                    // Static mode carries the address, mask length, gateway, DNS
                                    // server and domain from the request.
                                    case
                                        Ocp1IPParametersType.IPPARAMETERSTYPE_STATICIP:
                                        ifaceToSetAtDevice = new Ocp1NetworkSystemInterfaceID(iface.InterfaceIndex, new OcaString(iface.IpAddress),
                                            (byte)iface.SubnetSize, new OcaString(iface.Gateway), new OcaString(iface.DnsServer), new OcaString(iface.Domain),
                                            true, 0UL, Ocp1IPParametersType.IPPARAMETERSTYPE_STATICIP, new OcaBlobFixedLen((ushort)6, new byte[6]));
                                        break;
                                    default:
                                        DeveloperLog("Parameter error, unsupported network mode: {0}", networkType);
                                        breakOut = true;
                                        break;
                                }
                                if (breakOut)
                                {
                                    break;
                                }
                                ifacesToSetAtDevice.Add(ifaceToSetAtDevice);
                            }
                            if (!breakOut)
                            {
                                DeveloperLog("SetSystemInterfaces for device {0}", connectInfo.Hostname);
                                // All converted interfaces are sent in one call.
                                OcaStatus status = ocaNetworkProxy.SetSystemInterfaces(ifacesToSetAtDevice);
                                if (status == OcaStatus.OK)
                                {
                                    // A fresh random reset key is generated for each update, sized
                                    // like RESETKEY and wrapped with the manager's ResetKeyLength.
                                    byte[] resetKeyBytes = new byte[RESETKEY.Length];
                                    using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                                    {
                                        rng.GetBytes(resetKeyBytes);
                                    }
                                    OcaBlobFixedLen resetKey = new OcaBlobFixedLen(OcaDeviceManager.ResetKeyLength, resetKeyBytes);
                                    Ocp1NetworkAddress networkAddress = new Ocp1NetworkAddress(new OcaString(MULTICASTRESETADDRESS), RESETPORT);
                                    OcaDeviceManagerProxy deviceProxy = new OcaDeviceManagerProxy(sessionId);
                                    // The SetResetKey status is only logged and does not change
                                    // the result.
                                    status = deviceProxy.SetResetKey(resetKey, networkAddress);
                                    DeveloperLog("Device {0} returned {1} on set reset key request", connectInfo.Hostname, status);

                                    //send to reset to device
                                    if (!_network.SendResetMessageToDevice(sessionId, RESETPORT, resetKey))
                                    {
                                        DeveloperLog("SendResetMessageToDevice for {0} failed", connectInfo.Hostname);
                                        result = DeviceUpdateEnum.ResetFailure;
                                    }
                                    // The session is closed after the reset attempt, whether or
                                    // not the send succeeded.
                                    Disconnect(sessionId);
                                }
                                else if (OcaStatus.StatusInvalidParameter == status)
                                {
                                    DeveloperLog("SetSystemInterfaces for device failed, InvalidParameter");
                                    // The device rejected the interface values.
                                    result = DeviceUpdateEnum.InvalidParameter;
                                }
                                else
                                {
                                    DeveloperLog("SetSystemInterfaces for device failed, {0}", status);
                                    // Any other status is reported as a connection failure.
                                    result = DeviceUpdateEnum.ConnectionFailure;
                                }
                            }
                            else
                            {
                                // Reached when an unsupported mode stopped the conversion loop.
                                result = DeviceUpdateEnum.InvalidParameter;
                            }
                        }
                        else
                        {
                            DeveloperLog("SetSystemInterfaces for device failed, ConnectionFailure");
                            // No session: the device could not be reached, or it was skipped as
                            // this machine.
                            result = DeviceUpdateEnum.ConnectionFailure;
                        }
                        lock (_criticalSection)
                        {
                            // Task.CurrentId is set while running inside the task, and it equals
                            // the Id used as the key.
                            DeveloperAssert(Task.CurrentId != null);
                            int currentId = Task.CurrentId.Value;
                            DeveloperAssert(_updateDeviceTasks.ContainsKey(currentId));
                            // Self-removal lets StopScan see an empty map once every task has
                            // ended.
                            _updateDeviceTasks.Remove(currentId);
                        }

                        return result;
                    });
                lock (_criticalSection)
                {
                    // Registered right after StartNew so StopScan can wait for it.
                    _updateDeviceTasks.Add(updateTask.Id, updateTask);
                }
                // Blocks until the task returns its result.
                return updateTask.Result;
            }
            else
            {
                // Host not found, so the initial ConnectionFailure is returned.
                DeveloperLog("Could not set network interfaces for device {0}", connectInfo.Hostname);
            }
            return result;
        }

        // Logging of OMNEO messages
        private void OnOmneoLogMessage(object sender, LogMessageEventArgs arg)
        {
            DeveloperLog("OMNEO: {0}", arg.Message);
        }

        // Logging of keep alive messages
        private void OnKeepAliveReceived(object sender, KeepAliveReceivedEventArgs e)
        {
            DeveloperLog("Keep alive received for session {0}", e.SessionID);
        }

        // Called when a connection is established
        private void OnConnectionEstablished(object sender, ConnectionEstablishedEventArgs e)
        {
            DeveloperLog("Connection established for session {0}", e.SessionID);
        }

        // Called when a connection is lost
        private void OnConnectionLost(object sender, ConnectionLostEventArgs e)
        {
            DeveloperLog("Connection lost for session {0}", e.SessionID);

            // Cleans up the bookkeeping for the lost session.
            Disconnect(e.SessionID);
        }

        // Disconnects a service
        private void Disconnect(OcaSessionID sessionID)
        {
            DeveloperLog("Disconnect session {0}", sessionID);
            // The command handler is told first, then the local maps are cleaned.
            OcaCommandHandlerController.Instance.Disconnect(sessionID);

            // Remove the service from the service dictionary
            string name = null;
            lock (_services)
            {
                // Reverse lookup: the map is keyed by full name, so the session is found by a
                // linear search over the values.
                foreach (KeyValuePair<string, OcaSessionID> keyValue in _services)
                {
                    if (keyValue.Value.Equals(sessionID))
                    {
                        name = keyValue.Key;
                        break;
                    }
                }
                if (name != null)
                {
                    _services.Remove(name);
                }
            }

            if(name != null)
            {
                lock (_connectionInfos)
                {
                    // The host key is the first dot-separated label of the full name. For example,
                    // "dev7.site." gives "dev7".
                    string[] tempArr = name.Split('.');
                    if (tempArr.Length > 0)
                    {
                        string hostName = tempArr[0];
                        if (_connectionInfos.ContainsKey(hostName))
                        {
                            // Disposes the service held in the connection info before dropping the
                            // entry.
                            _connectionInfos[hostName].Service.Service.Dispose();
                            _connectionInfos.Remove(hostName);
                        }
                        else
                        {
                            // Only logs; the session has already been removed from _services.
                            DeveloperAssert(false, String.Format("Hostname {0} not found in connection infos, fullname {1}", hostName, name));
                        }
                    }
                }
            }
        }

        // Intializes a service browser with a registering type and a doamin name
        private void InitializeBrowser(string registrationType, string domainName, bool bResolve)
        {
            lock (_browsers)
            {
                DeveloperLog("InitializeBrowser for {0} {1}", registrationType, domainName);
                // Creates the inner map the first time a domain is browsed.
                if (!_browsers.ContainsKey(domainName))
                {
                    _browsers.Add(domainName, new Dictionary<string, OmneoServiceBrowser>());
                }

                // Skips a pair that already has a browser, so a repeated domain announcement does
                // not open a second browser.
                if (!_browsers[domainName].ContainsKey(registrationType))
                {
                    // The handler is attached before Browse starts so no early reply is missed.
                    OmneoServiceBrowser browser = OmneoHostInterface.Instance.RetrieveServiceBrowser();
                    browser.ServiceBrowseReply += OnServiceBrowseReply;

                    // Every browser uses the interface chosen in StartScan.
                    ZeroConfStatusCode statusCode = browser.Browse(_networkInterfaceToBrowseOn, registrationType, domainName, bResolve);
                    DeveloperLog("InitializeBrowser browse {0} {1} returned {2} ", registrationType, domainName, statusCode);

                    // The browser is stored whatever status Browse returned, so StopScan still
                    // tears it down.
                    _browsers[domainName].Add(registrationType, browser);
                }
            }
        }

        // Callback from browser object for any devices that we find
        private void OnServiceBrowseReply(object sender, ServiceBrowseReplyEventArgs e)
        {
            // Replies that arrive while no scan is running, or after StopScan cleared the flag,
            // are ignored.
            if (_connectRunning)
            {
                // An exact string comparison against the domain type with its trailing dot.
                if (REG_TYPE_DOMAIN == e.Service.RegistrationType)
                {
                    HandleDomainServiceBrowseReply(e);
                }
                else
                {
                    HandleDeviceServiceBrowseReply(sender, e);
                }
            }
        }

        private void HandleDomainServiceBrowseReply(ServiceBrowseReplyEventArgs e)
        {
            // Added announcements open a device browser on the subdomain; removals are only
            // logged.
            if (e.ServiceAdded)
            {
                // A domain announcement names a subdomain. For example the name "site1" becomes
                // "site1.ixdalin.omneo", which is then browsed for devices.
                string domain = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", e.Service.Name, IXDALIN_DOMAIN_POSTFIX);
                DeveloperLog("Discoverer received Domain-Service-Browse-Reply for: {0}", domain);
                // The subdomain is browsed with the same secure or insecure registration type as
                // the local domain.
                InitializeBrowser(_secure ? Ocp1Network.SecureRegistrationType : Ocp1Network.InsecureRegistrationType, domain, true);
            }
            else
            {
                DeveloperLog("DomainService unannounced {0}. StatusCode={1}", e.Service.Name, e.StatusCode.ToString());
            }
        }

        private void HandleDeviceServiceBrowseReply(object sender, ServiceBrowseReplyEventArgs e)
        {
            // IPv6 addresses, recognized by a colon, are bracketed before the port is logged.
            DeveloperLog("Discovered service {0} on {1}:{2}", e.Service.FullName, e.Service.HostIpAddress.Contains(":") ? "[" + e.Service.HostIpAddress + "]" : e.Service.HostIpAddress, e.Service.Port);
            DeveloperLog("\tTXT records:");
            foreach (string record in e.Service.TxtRecord)
            {
                DeveloperLog("\t\t-{0}", record);
            }
            if (e.ServiceAdded)
            {
                // The browser is passed to the connect request; if the sender is not an
                // Ocp1ServiceBrowser the cast yields null.
                OmneoConnectInfo connectInfo = new OmneoConnectInfo(e, sender as Ocp1ServiceBrowser, _secure, _useDefaultKey, _secureIdentity, _passPhrase);

                //queue the connect request
                DeveloperLog("Schedule to connect to device {0}", e.Service.FullName);
                // Only queued here; a connect thread makes the actual connect.
                _connectQueue.Enqueue(connectInfo);
            }
            else
            {
                DeveloperLog("Removed service {0}", e.Service.FullName);
                // A removal closes the session and drops it from _services, but it leaves the
                // host's connection info entry in place.
                lock (_services)
                {
                    if (_services.ContainsKey(e.Service.FullName))
                    {
                        OcaCommandHandlerController.Instance.Disconnect(_services[(e.Service.FullName)]);
                        _services.Remove(e.Service.FullName);
                    }
                }
            }
        }

        // Print out verbose logging messages
        private void DeveloperLog(string format, params object[] arg)
        {
            // Prefixes each line with local time to the millisecond and the managed thread id.
            if (_verbose)
            {
                Console.Write("{0} TID:{1} ", DateTime.Now.ToString("HH:mm:ss.fff"), Thread.CurrentThread.ManagedThreadId);
                Console.WriteLine(format, arg);
            }
        }

        /// Print out ASSERT logging messages
        private void DeveloperAssert(bool condition)
        {
            // Never throws, so execution continues after a failed check.
            if (!condition)
            {
                Console.Write("ASSERT: {0} TID:{1} ", DateTime.Now.ToString("HH:mm:ss.fff"), Thread.CurrentThread.ManagedThreadId);
                Console.WriteLine();
            }
        }

        // Print out ASSERT logging messages
        private void DeveloperAssert(bool condition, string format, params object[] arg)
        {
            // Same as the overload above, with a formatted message added.
            if (!condition)
            {
                Console.Write("ASSERT: {0} TID:{1} ", DateTime.Now.ToString("HH:mm:ss.fff"), Thread.CurrentThread.ManagedThreadId);
                Console.WriteLine(format, arg);
            }
        }

        // Called from the connect thread to connect to Omneo devices
        private void Connect()
        {
            try
            {
                // Loops until the flag is cleared or an exception escapes.
                while (true)
                {
                    if (!_connectRunning)
                    {
                        DeveloperLog("Stop the thread");
                        break;
                    }

                    OmneoConnectInfo connectInfo = null;
                    // Several threads dequeue at once; the concurrent queue hands each request to
                    // exactly one of them.
                    if (_connectQueue.TryDequeue(out connectInfo))
                    {
                        // Devices whose model GUID is not supported are dropped without
                        // connecting.
                        if (DeviceSupport.IsDeviceSupported(connectInfo.ModelGUID))
                        {
                            DeveloperLog("Connecting to device {0}", connectInfo.Service.Service.HostName);

                            // Returns the existing session when this full name is already
                            // connected.
                            OcaSessionID sessionID = ConnectToDevice(connectInfo);
                            if (sessionID != OcaSessionID.Invalid)
                            {
                                // If a stop was requested during the connect, the new session is
                                // closed here so StopScan's cleanup is not racing with it.
                                if (!_connectRunning)
                                {
                                    DeveloperLog("Stop the thread, disconnect to device first");
                                    Disconnect(sessionID);
                                    break;
                                }

                                DeveloperLog("Retrieve device info for device {0} with session {1}", connectInfo.Service.Service.HostName, sessionID);
                                // The session stays open afterwards, so a later
                                // SetDeviceParameters can reuse it.
                                RetrieveDeviceInfo(sessionID, connectInfo);
                            }
                        }
                    }
                    else
                    {
                        // Sleep for 100ms if there are no connects queued
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends only this thread; the other connect threads keep running.
                DeveloperLog("Exception occured in Connect(), stopping connect thread, exception:{0}", e.Message);
            }
            DeveloperLog("Ending connect thread");
        }

        // Connect to OCP1/Omneo device
        private OcaSessionID ConnectToDevice(OmneoConnectInfo connectInfo)
        {
            // Invalid until a session is found in the map or a connect succeeds.
            OcaSessionID sessionID = OcaSessionID.Invalid;
            lock (_services)
            {
                // Check to see if we are already connected to this service
                if (_services.ContainsKey(connectInfo.Service.Service.FullName))
                {
                    sessionID = _services[connectInfo.Service.Service.FullName];
                    DeveloperLog("Already connected to device {0}, session ID {1}", connectInfo.Service.Service.FullName, sessionID);
                }
            }
            
            // Only a device not already connected gets a new connect.
            if (sessionID == OcaSessionID.Invalid)
            {
                //master device we are running on?
                if (!isDeviceRunningOnThisMachine(connectInfo))
                {
                    // The default identity and key are used unless the scan is secure with its own
                    // credentials. In that case the identity is used as given and the key is
                    // derived from the passphrase, up to the OCF maximum PSK length.
                    string pskIdentity = s_defaultPskIdentify;
                    byte[] psk = s_defaultPsk;
                    if (connectInfo.Secure && !connectInfo.UseDefaultkey)
                    {
                        pskIdentity = connectInfo.SecureIdentity ?? string.Empty;
                        psk = CryptoUtilities.DerivePskFromPassword(connectInfo.PassPhrase ?? string.Empty, OcfHostInterface.MaximumPskLength);      
                    }
                    // Connects over UDP to the resolved host address and port, with the browser
                    // and service name attached.
                    OcaConnectParameters parameters = new Ocp1ConnectParameters(new OcaString(connectInfo.Service.Service.HostIpAddress), connectInfo.Service.Service.Port, SocketNetworkProtocolType.Udp,
                                    connectInfo.Browser, new OcaString(connectInfo.Service.Service.Name), connectInfo.Secure, new OcaString(pskIdentity), psk);

                    DeveloperLog("ConnectToDevice {0}, {1}, {2}, {3}:{4}, Secure {5}, Identity {6}", connectInfo.ModelGUID, connectInfo.Service.Service.Name, connectInfo.Service.Service.FullName, connectInfo.Service.Service.HostIpAddress, connectInfo.Service.Service.Port, connectInfo.Secure, pskIdentity);
                    // Connects to the device's network object through the shared object number.
                    sessionID = OcaCommandHandlerController.Instance.Connect(s_networkONo, parameters);
                    if (!sessionID.Equals(OcaSessionID.Invalid))
                    {
                        DeveloperLog("Connected {0} to device {1} with sessionID {2}", connectInfo.Secure ? "secure" : "insecure", connectInfo.Service.Service.FullName, sessionID);
                        lock (_connectionInfos)
                        {
                            // A later connect for the same host replaces the stored info.
                            if (!_connectionInfos.ContainsKey(connectInfo.Hostname))
                            {
                                _connectionInfos.Add(connectInfo.Hostname, connectInfo);
                            }
                            else
                            {
                                //overwrite
                                _connectionInfos[connectInfo.Hostname] = connectInfo;
                            }
                        }

                        lock (_services)
                        {
                            // Recorded by full name so repeat announcements reuse this session.
                            _services[connectInfo.Service.Service.FullName] = sessionID;
                        }
                    }
                    else
                    {
                        DeveloperLog("Failed to connect {0} to device {1}", connectInfo.Secure ? "secure" : "insecure", connectInfo.Service.Service.FullName);
                    }
                }
                else
                {
                    DeveloperLog("Skipping device {0}", connectInfo.Service.Service.FullName);
                }
            }
            return sessionID;
        }

        private bool isDeviceRunningOnThisMachine(OmneoConnectInfo connectInfo)
        {
            string machineName = "";
            try
            {
                // Environment.MachineName throws InvalidOperationException when the computer name
                // cannot be obtained.
                machineName = Environment.MachineName;
            }
            catch (System.InvalidOperationException e)
            {
                DeveloperLog("Could not obtain machine name, exception:{0}", e.Message);
                machineName = "";
            }
            
            // An ordinal, case-sensitive substring test of the machine name within the service
            // full name.
            return connectInfo.Service.Service.FullName.Contains(machineName);

        }


        // Retrieves device info from an OCP.1/Omneo device. E.g. sends messages with a session ID
        private void RetrieveDeviceInfo(OcaSessionID sessionID, OmneoConnectInfo omneoConnectInfo)
        {
            // Reads the device's interfaces over the open session, maps each one to a
            // NetworkInterface, and raises DeviceInfoReceived with the whole list.
            ReadOnlyCollection<OcaNetworkSystemInterfaceID> interfaces;
            OcaNetworkProxy networkProxy = new OcaNetworkProxy(sessionID, s_networkONo);
            //read the system interfaces from the device
            OcaStatus status = networkProxy.GetSystemInterfaces(out interfaces);
            if (status == OcaStatus.OK)
            {
                List<NetworkInterface> networkInterfaces = new List<NetworkInterface>();
                foreach (OcaNetworkSystemInterfaceID id in interfaces)
                {
                    // Converted so the OCP.1 fields such as the IP parameters type and the MAC can
                    // be read.
                    Ocp1NetworkSystemInterfaceID item = Ocp1NetworkSystemInterfaceID.CreateFromBase(id);
                    DeveloperLog("InterfaceIndex:{0} IP Address:{1} Subnet size:{2} gateway:{3} DNS:{4} Domain:{5} speed:{6} link:{7} mode:{8} MAC:{9}",
                        item.InterfaceIndex, item.IpAddress.Value, item.SubnetMaskLength.ToString(), item.DefaultGateway.Value, item.DnsServer.Value,
                        item.DnsDomainName.Value, item.AdapterSpeed.ToString(), item.LinkUp.ToString(), item.IpParametersType.ToString(),
                        String.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}:{4}:{5}",
                       item.MacAddress.GetValue()[0].ToString("X2", CultureInfo.InvariantCulture),
                       item.MacAddress.GetValue()[1].ToString("X2", CultureInfo.InvariantCulture),
                       item.MacAddress.GetValue()[2].ToString("X2", CultureInfo.InvariantCulture),
                       item.MacAddress.GetValue()[3].ToString("X2", CultureInfo.InvariantCulture),
                       item.MacAddress.GetValue()[4].ToString("X2", CultureInfo.InvariantCulture),
                       item.MacAddress.GetValue()[5].ToString("X2", CultureInfo.InvariantCulture)));

                    NetworkInterface niface = new NetworkInterface();
                    niface.InterfaceIndex = (uint)item.InterfaceIndex;
                    niface.Mode = ConvertOmneoNetworkType(item.IpParametersType);
                    // Fields that do not parse as an IP address become the placeholder produced by
                    // ParseIpAddressString.
                    niface.IpAddress = ParseIpAddressString(item.IpAddress.Value);
                    // The mask length is narrowed to a byte, matching the cast SetDeviceParameters
                    // applies on the way back.
                    niface.SubnetSize = (byte)item.SubnetMaskLength;
                    // Only the first entry of the device's comma-separated DNS list is reported.
                    string dnsServer = GetFirstAddress(item.DnsServer.Value);
                    niface.DnsServer = ParseIpAddressString(dnsServer);
                    niface.Gateway = ParseIpAddressString(item.DefaultGateway.Value);
                    niface.Domain = item.DnsDomainName.Value;
                    networkInterfaces.Add(niface);
                }
                DeviceInfoReceivedEventArgs eventArgs = new DeviceInfoReceivedEventArgs();
                // The event carries the host name and model GUID needed to call
                // SetDeviceParameters later.
                eventArgs.ConnectionInfo = new ConnectInfo(omneoConnectInfo.Hostname, omneoConnectInfo.ModelGUID);
                eventArgs.NetworkInterfaces = networkInterfaces;
                // Raised on the calling connect thread, and only while the scan is running.
                OnDeviceInfoReceived(eventArgs);
            }
            else
            {
                DeveloperLog("Could not obtain system interfaces for {0}, error {1}", omneoConnectInfo.Hostname, status);
            }
        }

        private string GetFirstAddress(string address)
        {
            // Splits on the separator without trimming. For example, "A,B" gives "A", and "A, B"
            // also gives "A".
            string[] addresses = address.Split(ADDRESS_SEPERATOR);
            return addresses[0];
        }

        // parse the optional ip address from omneo into ip adress supported by wcf
        private string ParseIpAddressString(string ipAddressString)
        {
            string ipAddress;
            IPAddress address;
            if (IPAddress.TryParse(ipAddressString, out address))
            {
                ipAddress = ipAddressString;
            }
            else
            {
                ipAddress = "0.0.0.0";
            }
            return ipAddress;
        }

        // convert waldorf network type to omneo network type
        private Ocp1IPParametersType ConvertNetworkMode(NetworkMode mode)
        {
            // Unknown and any unlisted value both map to IPPARAMETERSTYPE_UNKNOWN.
            switch (mode)
            {
                case NetworkMode.Dhcp:
                    return Ocp1IPParametersType.IPPARAMETERSTYPE_AUTODHCP;
                case NetworkMode.LinkLocal:
                    return Ocp1IPParametersType.IPPARAMETERSTYPE_STATICLINKLOCAL;
                case NetworkMode.Static:
                    return Ocp1IPParametersType.IPPARAMETERSTYPE_STATICIP;
                case NetworkMode.Unknown:
                    return Ocp1IPParametersType.IPPARAMETERSTYPE_UNKNOWN;
                default:
                    return Ocp1IPParametersType.IPPARAMETERSTYPE_UNKNOWN;
            }
        }

        // convert omneo network type to waldorf network type 
        private NetworkMode ConvertOmneoNetworkType(Ocp1IPParametersType ipParametersType)
        {
            // The inverse mapping of ConvertNetworkMode, with unlisted values treated as Unknown.
            switch (ipParametersType)
            {
                case Ocp1IPParametersType.IPPARAMETERSTYPE_AUTODHCP:
                    return NetworkMode.Dhcp;
                case Ocp1IPParametersType.IPPARAMETERSTYPE_STATICLINKLOCAL:
                    return NetworkMode.LinkLocal;
                case Ocp1IPParametersType.IPPARAMETERSTYPE_STATICIP:
                    return NetworkMode.Static;
                case Ocp1IPParametersType.IPPARAMETERSTYPE_UNKNOWN:
                    return NetworkMode.Unknown;
                default:
                    return NetworkMode.Unknown;
            }
        }

        private void OnDeviceInfoReceived(DeviceInfoReceivedEventArgs args)
        {
            // Once StopScan clears the flag, results still arriving from a connect thread are not
            // delivered.
            if(_connectRunning)
            {
                DeviceInfoReceived?.Invoke(this, args);
            }
        }
    }
}
