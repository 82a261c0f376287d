// Stand-in for the native host-interface and connection layer of the OCA stack:
// the framework host interface (pre-shared key store), the OCP.1 host interface and its DNS-SD service browsers,
// the command handler controller (sessions) and the local device's director, as the managed wrappers of
// Oca/src/Oca/HostInterface, Oca/src/Oca/Ocf, Oca.Ocp1 (Ocp1LibraryCpp.LocalMethods) and Ixdalin.Omneo call them.
// Browsing reports the services announced into this process's simulated network (AnnounceService / WithdrawService);
// sessions are opened by the simulated devices through the partial methods below. Nothing goes on the wire.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace OcaNative
{
    /// <summary>
    /// Native objects of this stand-in: each handle is a block of unmanaged memory (so wrappers can hold it as a
    /// pointer) that maps to the managed state behind it.
    /// </summary>
    internal static class NativeHandles
    {
        private static readonly Dictionary<IntPtr, object> s_objects = new Dictionary<IntPtr, object>();

        /// <summary>
        /// Blocks allocated here (New); blocks bound with Bind belong to whoever allocated them.
        /// </summary>
        private static readonly HashSet<IntPtr> s_owned = new HashSet<IntPtr>();

        public static IntPtr New(object state)
        {
            IntPtr handle = Marshal.AllocHGlobal(16);
            lock (s_objects)
            {
                s_objects[handle] = state;
                s_owned.Add(handle);
            }
            return handle;
        }

        /// <summary>
        /// A zeroed block of the given size (for objects whose fields the wrappers read at fixed offsets).
        /// </summary>
        public static IntPtr NewBlock(int size, object state)
        {
            IntPtr handle = Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++)
            {
                Marshal.WriteByte(handle, i, 0);
            }
            lock (s_objects)
            {
                s_objects[handle] = state;
                s_owned.Add(handle);
            }
            return handle;
        }

        /// <summary>
        /// Binds state to a block the caller allocated (the wrappers' "new, then construct" pattern).
        /// </summary>
        public static void Bind(IntPtr handle, object state)
        {
            lock (s_objects)
            {
                s_objects[handle] = state;
            }
        }

        public static T Get<T>(IntPtr handle) where T : class
        {
            lock (s_objects)
            {
                object state;
                return s_objects.TryGetValue(handle, out state) ? state as T : null;
            }
        }

        /// <summary>
        /// Drops the state of a handle and frees the block if it was allocated here.
        /// </summary>
        public static void Free(IntPtr handle)
        {
            bool owned;
            lock (s_objects)
            {
                s_objects.Remove(handle);
                owned = s_owned.Remove(handle);
            }
            if (owned)
            {
                Marshal.FreeHGlobal(handle);
            }
        }
    }

    public static unsafe partial class HostInterfaceNative
    {
        public delegate void SessionCallback(ushort sessionID);

        // ---------------------------------------------------------------------------------------------------
        // Device side: the simulated network implements these in its own file. Left unimplemented, no device
        // answers: a connect is refused and browsing finds only what was announced.
        static partial void ConnectDevice(string host, ushort port, int protocol, bool secure, string pskIdentity, byte[] psk, ref ushort sessionID);
        static partial void DisconnectDevice(ushort sessionID, ref bool disconnected);
        static partial void IsDeviceSessionValid(ushort sessionID, ref bool valid);
        static partial void GetDeviceWriter(ushort sessionID, ref IntPtr writer);
        static partial void GetDeviceReader(ushort sessionID, ref IntPtr reader);
        static partial void StartDeviceNetwork();

        // ---------------------------------------------------------------------------------------------------
        // OcfHostInterface

        private sealed class OcfHostInterfaceState
        {
            public readonly Dictionary<string, byte[]> Psks = new Dictionary<string, byte[]>(StringComparer.Ordinal);
            public bool Initialized;
        }

        private static int s_deviceNetworkStarted;

        public static IntPtr OcfHostInterface_Create()
        {
            s_lastOcfHostInterface = NativeHandles.New(new OcfHostInterfaceState());
            return s_lastOcfHostInterface;
        }

        public static bool OcfHostInterface_Initialize(IntPtr hostInterface, IntPtr factory, ushort nrTimers, ushort nrMutexes, ushort nrEvents, ushort nrThreads)
        {
            OcfHostInterfaceState state = NativeHandles.Get<OcfHostInterfaceState>(hostInterface);
            if (null == state || null == NativeHandles.Get<OcfFactoryState>(factory))
            {
                return false;
            }
            state.Initialized = true;
            CreateConfigFile(NativeHandles.Get<OcfFactoryState>(factory).ConfigFile);
            if (0 == Interlocked.Exchange(ref s_deviceNetworkStarted, 1))
            {
                StartDeviceNetwork();
            }
            return true;
        }

        /// <summary>
        /// The framework's configuration store: a missing configuration file is created with its empty sections.
        /// </summary>
        private static void CreateConfigFile(string configFile)
        {
            if (string.IsNullOrEmpty(configFile) || System.IO.File.Exists(configFile))
            {
                return;
            }
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(configFile));
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllLines(configFile, new[] { "[PSK]", "PSKIdentityForId1=" });
        }

        public static void OcfHostInterface_Terminate(IntPtr hostInterface)
        {
            OcfHostInterfaceState state = NativeHandles.Get<OcfHostInterfaceState>(hostInterface);
            if (null != state)
            {
                state.Initialized = false;
            }
        }

        public static void OcfHostInterface_Destroy(IntPtr hostInterface)
        {
            NativeHandles.Free(hostInterface);
        }

        public static bool OcfHostInterface_AddPsk(IntPtr hostInterface, string identity, byte[] psk)
        {
            OcfHostInterfaceState state = NativeHandles.Get<OcfHostInterfaceState>(hostInterface);
            if (null == state)
            {
                return false;
            }
            lock (state.Psks)
            {
                if (state.Psks.ContainsKey(identity))
                {
                    return false;
                }
                state.Psks.Add(identity, (byte[])psk.Clone());
                return true;
            }
        }

        public static byte[] OcfHostInterface_GetPsk(IntPtr hostInterface, string identity)
        {
            OcfHostInterfaceState state = NativeHandles.Get<OcfHostInterfaceState>(hostInterface);
            if (null == state)
            {
                return null;
            }
            lock (state.Psks)
            {
                byte[] psk;
                return state.Psks.TryGetValue(identity, out psk) ? (byte[])psk.Clone() : null;
            }
        }

        public static bool OcfHostInterface_RemovePsk(IntPtr hostInterface, string identity, byte[] psk)
        {
            OcfHostInterfaceState state = NativeHandles.Get<OcfHostInterfaceState>(hostInterface);
            if (null == state)
            {
                return false;
            }
            lock (state.Psks)
            {
                byte[] stored;
                if (!state.Psks.TryGetValue(identity, out stored) || !stored.SequenceEqual(psk))
                {
                    return false;
                }
                return state.Psks.Remove(identity);
            }
        }

        // ---------------------------------------------------------------------------------------------------
        // Windows factories

        private sealed class OcfFactoryState
        {
            public string ApplicationName;
            public ulong ModelGuid;
            public string PreselectedHostInterface;
            public byte[] Entropy;
            public string ConfigFile;
        }

        private sealed class Ocp1FactoryState
        {
        }

        public static IntPtr OcfHostInterfaceWindowsFactory_Create(string applicationName, ulong modelGuid, string preselectedHostInterface, byte[] entropy, string configFile)
        {
            return NativeHandles.New(new OcfFactoryState { ApplicationName = applicationName, ModelGuid = modelGuid, PreselectedHostInterface = preselectedHostInterface, Entropy = entropy, ConfigFile = configFile });
        }

        public static void OcfHostInterfaceWindowsFactory_Destroy(IntPtr factory)
        {
            NativeHandles.Free(factory);
        }

        public static IntPtr Ocp1HostInterfaceWindowsFactory_Create()
        {
            return NativeHandles.New(new Ocp1FactoryState());
        }

        public static void Ocp1HostInterfaceWindowsFactory_Destroy(IntPtr factory)
        {
            NativeHandles.Free(factory);
        }

        // ---------------------------------------------------------------------------------------------------
        // Ocp1HostInterface (Oca calls Module1.Ocp1HostInterface_Create/Ocp1HostInterface_Destroy/Ocp1HostInterface_Initialize/Ocp1HostInterface_Terminate for it)

        private sealed class Ocp1HostInterfaceState
        {
            public bool Initialized;
            public SupportedIpControlNetwork SupportedNetworks;
        }

        private static IntPtr s_ocp1HostInterface = IntPtr.Zero;

        internal static Ocp1HostInterface* Ocp1HostInterface_Create()
        {
            IntPtr handle = NativeHandles.New(new Ocp1HostInterfaceState());
            s_ocp1HostInterface = handle;
            return (Ocp1HostInterface*)(void*)handle;
        }

        internal static void Ocp1HostInterface_Destroy()
        {
            NativeHandles.Free(s_ocp1HostInterface);
            s_ocp1HostInterface = IntPtr.Zero;
        }

        internal static bool Ocp1HostInterface_Initialize(Ocp1HostInterface* hostInterface, Ocp1HostInterfaceFactory* factory, ushort nrSockets, ushort nrServices, ushort nrBrowsers, SupportedIpControlNetwork supportedNetworks)
        {
            Ocp1HostInterfaceState state = NativeHandles.Get<Ocp1HostInterfaceState>((IntPtr)hostInterface);
            if (null == state || null == NativeHandles.Get<Ocp1FactoryState>((IntPtr)factory))
            {
                return false;
            }
            state.SupportedNetworks = supportedNetworks;
            state.Initialized = true;
            return true;
        }

        internal static void Ocp1HostInterface_Terminate(Ocp1HostInterface* hostInterface)
        {
            Ocp1HostInterfaceState state = NativeHandles.Get<Ocp1HostInterfaceState>((IntPtr)hostInterface);
            if (null != state)
            {
                state.Initialized = false;
            }
        }

        /// <summary>
        /// One slice of the host interface's run loop. Replies and events are delivered on their own threads
        /// here, so a slice only waits.
        /// </summary>
        public static void Ocp1HostInterface_Run(IntPtr hostInterface, int timeoutMilliseconds)
        {
            Thread.Sleep(timeoutMilliseconds);
        }

        // ---------------------------------------------------------------------------------------------------
        // DNS-SD: announced services, browsers and the service records they hand out

        private sealed class ServiceRecord
        {
            public string Name;
            public string RegistrationType;
            public string Domain;
            public string HostName;
            public string HostIpAddress;
            public ushort Port;
            public string[] TxtRecord;
            public uint InterfaceIndex;
            public IntPtr Handle;

            public string FullName => Name + "." + RegistrationType + Domain;
        }

        private sealed class ReplyState
        {
            public Delegate Callback;
        }

        private sealed class BrowserState
        {
            public readonly object DeliveryLock = new object();
            public IntPtr Reply;
            public string RegistrationType;
            public string Domain;
            /// <summary>
            /// The resolve flag is only stored and never read; announced records already carry
            /// their host name, address and port. In DNS-SD, by contrast, a browse yields service
            /// instance names, and resolving them to host, port and TXT data is a separate lookup.
            /// </summary>
            public bool Resolve;
            public bool Browsing;
            public readonly HashSet<ServiceRecord> Reported = new HashSet<ServiceRecord>();
        }

        private static readonly List<ServiceRecord> s_announced = new List<ServiceRecord>();

        private static readonly List<BrowserState> s_browsers = new List<BrowserState>();

        /// <summary>
        /// Registration types and domains compare without case and without the trailing dot.
        /// </summary>
        private static bool SameName(string left, string right)
        {
            return string.Equals((left ?? string.Empty).TrimEnd('.'), (right ?? string.Empty).TrimEnd('.'), StringComparison.OrdinalIgnoreCase);
        }

        private static bool Matches(BrowserState browser, ServiceRecord service)
        {
            return SameName(browser.RegistrationType, service.RegistrationType) && SameName(browser.Domain, service.Domain);
        }

        public static void AnnounceService(string name, string registrationType, string domain, string hostName, string hostIpAddress, ushort port, string[] txtRecord)
        {
            ServiceRecord service = new ServiceRecord
            {
                Name = name,
                RegistrationType = registrationType.EndsWith(".") ? registrationType : registrationType + ".",
                Domain = domain.EndsWith(".") ? domain : domain + ".",
                HostName = hostName,
                HostIpAddress = hostIpAddress,
                Port = port,
                TxtRecord = txtRecord ?? new string[0],
                InterfaceIndex = 0
            };
            service.Handle = NativeHandles.New(service);
            List<BrowserState> browsers;
            lock (s_announced)
            {
                s_announced.Add(service);
                browsers = s_browsers.Where(b => Matches(b, service)).ToList();
            }
            foreach (BrowserState browser in browsers)
            {
                QueueReply(browser, service, true);
            }
        }

        public static void WithdrawService(string name, string registrationType, string domain)
        {
            List<ServiceRecord> withdrawn;
            List<BrowserState> browsers;
            lock (s_announced)
            {
                withdrawn = s_announced.Where(s => s.Name == name && SameName(s.RegistrationType, registrationType) && SameName(s.Domain, domain)).ToList();
                s_announced.RemoveAll(withdrawn.Contains);
                browsers = s_browsers.ToList();
            }
            foreach (ServiceRecord service in withdrawn)
            {
                foreach (BrowserState browser in browsers.Where(b => Matches(b, service)))
                {
                    QueueReply(browser, service, false);
                }
            }
        }

        /// <summary>
        /// Replies come on a thread of their own, as the DNS-SD thread of a real host delivers them.
        /// </summary>
        private static void QueueReply(BrowserState browser, ServiceRecord service, bool added)
        {
            ThreadPool.QueueUserWorkItem(_ => DeliverReply(browser, service, added));
        }

        private static void DeliverReply(BrowserState browser, ServiceRecord service, bool added)
        {
            lock (browser.DeliveryLock)
            {
                if (!browser.Browsing)
                {
                    return;
                }
                // A service is reported added once and removed only after it was reported added.
                if (added ? !browser.Reported.Add(service) : !browser.Reported.Remove(service))
                {
                    return;
                }
                ReplyState reply = NativeHandles.Get<ReplyState>(browser.Reply);
                OnServiceBrowseReplyDelegate callback = (null == reply) ? null : reply.Callback as OnServiceBrowseReplyDelegate;
                if (null != callback)
                {
                    callback(ZeroConfStatusCode.SUCCESS, (IOcp1Service*)(void*)service.Handle, added, false);
                }
            }
        }

        internal static Ocp1ServiceRegisterReply* Ocp1ServiceRegisterReply_Construct(Ocp1ServiceRegisterReply* reply, OnServiceRegisterReplyDelegate callback)
        {
            NativeHandles.Bind((IntPtr)reply, new ReplyState { Callback = callback });
            return reply;
        }

        internal static Ocp1ServiceBrowseReply* Ocp1ServiceBrowseReply_Construct(Ocp1ServiceBrowseReply* reply, OnServiceBrowseReplyDelegate callback)
        {
            NativeHandles.Bind((IntPtr)reply, new ReplyState { Callback = callback });
            return reply;
        }

        public static void Ocp1ServiceReply_Destroy(IntPtr reply)
        {
            NativeHandles.Free(reply);
        }

        public static IntPtr Ocp1ServiceBrowser_Create()
        {
            return NativeHandles.New(new BrowserState());
        }

        /// <summary>
        /// The interfaceIndex argument is not used to filter what the browse reports. In the DNS-SD
        /// browse API, a nonzero interface index limits the browse to that interface, and 0 means
        /// any interface.
        /// </summary>
        public static int Ocp1ServiceBrowser_Browse(IntPtr browserHandle, IntPtr reply, uint interfaceIndex, string registrationType, string domain, bool resolve)
        {
            BrowserState browser = NativeHandles.Get<BrowserState>(browserHandle);
            if (null == browser || null == NativeHandles.Get<ReplyState>(reply))
            {
                return (int)ZeroConfStatusCode.BAD_REFERENCE;
            }
            if (browser.Browsing)
            {
                return (int)ZeroConfStatusCode.BAD_STATE;
            }
            List<ServiceRecord> found;
            lock (s_announced)
            {
                browser.Reply = reply;
                browser.RegistrationType = registrationType;
                browser.Domain = domain;
                browser.Resolve = resolve;
                browser.Browsing = true;
                s_browsers.Add(browser);
                found = s_announced.Where(s => Matches(browser, s)).ToList();
            }
            foreach (ServiceRecord service in found)
            {
                QueueReply(browser, service, true);
            }
            return (int)ZeroConfStatusCode.SUCCESS;
        }

        public static void Ocp1ServiceBrowser_PreTerminate(IntPtr browserHandle)
        {
            BrowserState browser = NativeHandles.Get<BrowserState>(browserHandle);
            if (null != browser)
            {
                browser.Browsing = false;
            }
        }

        public static void Ocp1ServiceBrowser_Terminate(IntPtr browserHandle, bool waitForCompletion)
        {
            BrowserState browser = NativeHandles.Get<BrowserState>(browserHandle);
            if (null == browser)
            {
                return;
            }
            lock (s_announced)
            {
                s_browsers.Remove(browser);
            }
            browser.Browsing = false;
            // A reply being delivered on another thread holds the delivery lock until it is done.
            if (waitForCompletion)
            {
                lock (browser.DeliveryLock)
                {
                }
            }
        }

        /// <summary>
        /// Here a reconfirm only reports as removed the services this browser reported that are no
        /// longer announced. In DNS-SD, a reconfirm asks the daemon to re-verify the record on the
        /// network, and the removal follows only if that check fails.
        /// </summary>
        public static void Ocp1ServiceBrowser_ReconfirmService(IntPtr browserHandle, string serviceName)
        {
            BrowserState browser = NativeHandles.Get<BrowserState>(browserHandle);
            if (null == browser)
            {
                return;
            }
            List<ServiceRecord> gone;
            lock (browser.DeliveryLock)
            {
                lock (s_announced)
                {
                    gone = browser.Reported.Where(s => s.Name == serviceName && !s_announced.Contains(s)).ToList();
                }
            }
            foreach (ServiceRecord service in gone)
            {
                QueueReply(browser, service, false);
            }
        }

        public static void Ocp1ServiceBrowser_Destroy(IntPtr browserHandle)
        {
            Ocp1ServiceBrowser_Terminate(browserHandle, false);
            NativeHandles.Free(browserHandle);
        }

        public static void Ocp1Service_Destroy(IntPtr service)
        {
            // Service records belong to the announcing device; the wrapper never frees them.
        }

        private static ServiceRecord Service(IntPtr service)
        {
            return NativeHandles.Get<ServiceRecord>(service) ?? new ServiceRecord { TxtRecord = new string[0] };
        }

        public static string Ocp1Service_GetName(IntPtr service) => Service(service).Name;

        public static string Ocp1Service_GetRegistrationType(IntPtr service) => Service(service).RegistrationType;

        public static string Ocp1Service_GetFullName(IntPtr service) => (null == Service(service).Name) ? null : Service(service).FullName;

        public static string Ocp1Service_GetHostName(IntPtr service) => Service(service).HostName;

        public static string Ocp1Service_GetHostIpAddress(IntPtr service) => Service(service).HostIpAddress;

        public static ushort Ocp1Service_GetPort(IntPtr service) => Service(service).Port;

        public static string[] Ocp1Service_GetTxtRecord(IntPtr service) => (string[])Service(service).TxtRecord.Clone();

        public static string Ocp1Service_GetDomainName(IntPtr service) => Service(service).Domain;

        public static uint Ocp1Service_GetInterfaceIndex(IntPtr service) => Service(service).InterfaceIndex;

        // ---------------------------------------------------------------------------------------------------
        // Ocp1ConnectParameters (Oca.Ocp1 calls Ocp1LibraryCpp.LocalMethods.Ocp1ConnectParameters_Construct/Ocp1ConnectParameters_GetPort/Ocp1ConnectParameters_GetSocketNetworkProtocolType/Ocp1ConnectParameters_GetSecure for it)

        internal sealed class ConnectParametersState
        {
            public string DestinationHostOrIPAddress;
            public ushort Port;
            public SocketNetworkProtocolType SocketNetworkProtocolType;
            public IntPtr ServiceBrowser;
            public string DeviceName;
            public bool Secure;
            public string PskIdentity;
            public byte[] Psk;
        }

        internal static ConnectParametersState ConnectParameters(void* parameters)
        {
            return NativeHandles.Get<ConnectParametersState>((IntPtr)parameters);
        }

        internal static Ocp1ConnectParameters* Ocp1ConnectParameters_Construct(Ocp1ConnectParameters* parameters, string destHostOrIPAddress, ushort port, SocketNetworkProtocolType protocol, IOcp1ServiceBrowser* serviceBrowser, string deviceName, bool secure, string pskIdentity, byte[] psk)
        {
            NativeHandles.Bind((IntPtr)parameters, new ConnectParametersState
            {
                DestinationHostOrIPAddress = destHostOrIPAddress,
                Port = port,
                SocketNetworkProtocolType = protocol,
                ServiceBrowser = (IntPtr)serviceBrowser,
                DeviceName = deviceName,
                Secure = secure,
                PskIdentity = pskIdentity,
                Psk = psk
            });
            return parameters;
        }

        public static Ocp1ConnectParameters* Ocp1ConnectParameters_ConstructWithPsk(Ocp1ConnectParameters* parameters, OcaString* destHostOrIPAddress, ushort port, SocketNetworkProtocolType protocol, IOcp1ServiceBrowser* serviceBrowser, OcaString* deviceName, bool secure, OcaString* pskIdentity, byte[] psk)
        {
            return Ocp1ConnectParameters_Construct(parameters, NativeString(destHostOrIPAddress), port, protocol, serviceBrowser, NativeString(deviceName), secure, NativeString(pskIdentity), (null == psk) ? null : (byte[])psk.Clone());
        }

        public static string Ocp1ConnectParameters_GetDestinationHostOrIPAddress(Ocp1ConnectParameters* parameters) => ConnectParameters(parameters)?.DestinationHostOrIPAddress;

        public static IOcp1ServiceBrowser* Ocp1ConnectParameters_GetServiceBrowser(Ocp1ConnectParameters* parameters) => (null == ConnectParameters(parameters)) ? null : (IOcp1ServiceBrowser*)(void*)ConnectParameters(parameters).ServiceBrowser;

        public static string Ocp1ConnectParameters_GetDeviceName(Ocp1ConnectParameters* parameters) => ConnectParameters(parameters)?.DeviceName;

        public static string Ocp1ConnectParameters_GetPskIdentity(Ocp1ConnectParameters* parameters) => ConnectParameters(parameters)?.PskIdentity;

        public static void Ocp1ConnectParameters_Destroy(Ocp1ConnectParameters* parameters)
        {
            NativeHandles.Free((IntPtr)parameters);
        }

        /// <summary>
        /// The text of a native OcaString, read through the string natives.
        /// </summary>
        internal static string NativeString(OcaString* value)
        {
            return (null == value) ? null : ManagedAdditionsNative.OcaString_GetValue(value);
        }

        // ---------------------------------------------------------------------------------------------------
        // OcaCommandHandlerController

        private sealed class CommandHandlerState
        {
            public SessionCallback ConnectionLost;
            public SessionCallback ConnectionEstablished;
            public SessionCallback KeepAliveReceived;
            public ushort HeartbeatTime = 10;
            public uint RunTimeout = 100;
            public uint MaxMessageBufferSize;
            public bool Initialized;
            public readonly HashSet<ushort> Sessions = new HashSet<ushort>();
        }

        private static CommandHandlerState s_commandHandler;

        private static IntPtr s_commandHandlerHandle = IntPtr.Zero;

        public static IntPtr OcaCommandHandlerController_Create(SessionCallback connectionLost, SessionCallback connectionEstablished, SessionCallback keepAliveReceived)
        {
            CommandHandlerState state = new CommandHandlerState { ConnectionLost = connectionLost, ConnectionEstablished = connectionEstablished, KeepAliveReceived = keepAliveReceived };
            s_commandHandler = state;
            s_commandHandlerHandle = NativeHandles.New(state);
            return s_commandHandlerHandle;
        }

        public static void OcaCommandHandlerController_Destroy(IntPtr controller)
        {
            if (NativeHandles.Get<CommandHandlerState>(controller) == s_commandHandler)
            {
                s_commandHandler = null;
            }
            NativeHandles.Free(controller);
        }

        private static CommandHandlerState CommandHandler(IntPtr controller)
        {
            return NativeHandles.Get<CommandHandlerState>(controller) ?? new CommandHandlerState();
        }

        public static ushort OcaCommandHandlerController_GetHeartbeatTime(IntPtr controller) => CommandHandler(controller).HeartbeatTime;

        public static void OcaCommandHandlerController_SetHeartbeatTime(IntPtr controller, ushort heartbeatTime) => CommandHandler(controller).HeartbeatTime = heartbeatTime;

        public static uint OcaCommandHandlerController_GetRunTimeout(IntPtr controller) => CommandHandler(controller).RunTimeout;

        public static void OcaCommandHandlerController_SetRunTimeout(IntPtr controller, uint runTimeout) => CommandHandler(controller).RunTimeout = runTimeout;

        public static bool OcaCommandHandlerController_Initialize(IntPtr controller, uint maxMessageBufferSize)
        {
            CommandHandlerState state = NativeHandles.Get<CommandHandlerState>(controller);
            if (null == state)
            {
                return false;
            }
            state.MaxMessageBufferSize = maxMessageBufferSize;
            state.Initialized = true;
            return true;
        }

        public static bool OcaCommandHandlerController_Connect(IntPtr controller, uint networkONo, IntPtr parameters, out ushort sessionID)
        {
            sessionID = 0;
            CommandHandlerState state = NativeHandles.Get<CommandHandlerState>(controller);
            ConnectParametersState connect = ConnectParameters((void*)parameters);
            if (null == state || null == connect)
            {
                return false;
            }
            byte[] psk = connect.Psk;
            if (connect.Secure && null == psk)
            {
                // A secure connection without its own key uses the key stored under its identity.
                psk = LookupPsk(connect.PskIdentity);
            }
            ConnectDevice(connect.DestinationHostOrIPAddress, connect.Port, (int)connect.SocketNetworkProtocolType, connect.Secure, connect.PskIdentity, psk, ref sessionID);
            if (0 == sessionID)
            {
                return false;
            }
            lock (state.Sessions)
            {
                state.Sessions.Add(sessionID);
            }
            ushort established = sessionID;
            ThreadPool.QueueUserWorkItem(_ => state.ConnectionEstablished?.Invoke(established));
            return true;
        }

        public static bool OcaCommandHandlerController_Disconnect(IntPtr controller, ushort sessionID)
        {
            CommandHandlerState state = CommandHandler(controller);
            lock (state.Sessions)
            {
                if (!state.Sessions.Remove(sessionID))
                {
                    return false;
                }
            }
            bool disconnected = true;
            DisconnectDevice(sessionID, ref disconnected);
            return disconnected;
        }

        public static bool OcaCommandHandlerController_IsSessionIDValid(IntPtr controller, ushort sessionID)
        {
            CommandHandlerState state = CommandHandler(controller);
            lock (state.Sessions)
            {
                if (!state.Sessions.Contains(sessionID))
                {
                    return false;
                }
            }
            bool valid = true;
            IsDeviceSessionValid(sessionID, ref valid);
            return valid;
        }

        public static IntPtr OcaCommandHandlerController_GetWriter(IntPtr controller, ushort sessionID)
        {
            IntPtr writer = IntPtr.Zero;
            GetDeviceWriter(sessionID, ref writer);
            return writer;
        }

        public static IntPtr OcaCommandHandlerController_GetReader(IntPtr controller, ushort sessionID)
        {
            IntPtr reader = IntPtr.Zero;
            GetDeviceReader(sessionID, ref reader);
            return reader;
        }

        public static void OcaCommandHandlerController_Shutdown(IntPtr controller)
        {
            CommandHandlerState state = CommandHandler(controller);
            ushort[] sessions;
            lock (state.Sessions)
            {
                sessions = state.Sessions.ToArray();
                state.Sessions.Clear();
            }
            foreach (ushort sessionID in sessions)
            {
                bool disconnected = true;
                DisconnectDevice(sessionID, ref disconnected);
            }
            state.Initialized = false;
        }

        /// <summary>
        /// Called by a simulated device whose session dropped (reset, reboot, heartbeat timeout).
        /// </summary>
        public static void RaiseConnectionLost(ushort sessionID)
        {
            CommandHandlerState state = s_commandHandler;
            if (null == state)
            {
                return;
            }
            lock (state.Sessions)
            {
                if (!state.Sessions.Remove(sessionID))
                {
                    return;
                }
            }
            state.ConnectionLost?.Invoke(sessionID);
        }

        /// <summary>
        /// Whether the session is open on the process's command handler.
        /// </summary>
        internal static bool IsSessionValid(ushort sessionID)
        {
            return OcaCommandHandlerController_IsSessionIDValid(s_commandHandlerHandle, sessionID);
        }

        public static void RaiseKeepAliveReceived(ushort sessionID)
        {
            s_commandHandler?.KeepAliveReceived?.Invoke(sessionID);
        }

        private static byte[] LookupPsk(string identity)
        {
            // The framework host interface's key store; there is one per process.
            return (null == identity) ? null : OcfHostInterface_GetPsk(s_lastOcfHostInterface, identity);
        }

        private static IntPtr s_lastOcfHostInterface = IntPtr.Zero;

        // ---------------------------------------------------------------------------------------------------
        // OcaDeviceBuilder / OcaDirector: the local device's objects

        private sealed class DirectorState
        {
            public IntPtr Builder;
            public ushort NrUserDefinedMethods;
            public bool WithProperties;
            public bool WithEvents;
            public bool Constructed;
        }

        private sealed class DeviceBuilderState
        {
        }

        public static IntPtr OcaDeviceBuilder_Create()
        {
            return NativeHandles.New(new DeviceBuilderState());
        }

        public static IntPtr OcaDirector_Create(IntPtr builder, ushort nrUserDefinedMethods, bool withProperties, bool withEvents)
        {
            return NativeHandles.New(new DirectorState { Builder = builder, NrUserDefinedMethods = nrUserDefinedMethods, WithProperties = withProperties, WithEvents = withEvents });
        }

        public static bool OcaDirector_ConstructObjects(IntPtr director)
        {
            DirectorState state = NativeHandles.Get<DirectorState>(director);
            if (null == state || null == NativeHandles.Get<DeviceBuilderState>(state.Builder) || state.Constructed)
            {
                return false;
            }
            state.Constructed = true;
            return true;
        }

        public static void OcaDirector_DestructObjects(IntPtr director)
        {
            DirectorState state = NativeHandles.Get<DirectorState>(director);
            if (null != state)
            {
                state.Constructed = false;
            }
        }
    }

    /// <summary>
    /// The ARNI helper's native notification handler, which the OMNEO host interface hands ARNI events to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoArniHelper
    {
        private long data;
        public struct IOmneoArniNotificationEventHandler { private long data; }
    }

    public static unsafe partial class HostInterfaceNative
    {
        // ---------------------------------------------------------------------------------------------------
        // OmneoHostInterface and its Windows factory (Ixdalin.Omneo.HostInterface.Windows)

        private sealed class OmneoHostInterfaceState
        {
            public bool Initialized;
            public uint NetworkInterfaceIndex;
        }

        private sealed class OmneoFactoryState
        {
            public ushort NumberOfConnectedControllers;
        }

        public static IntPtr OmneoHostInterface_Create()
        {
            return NativeHandles.New(new OmneoHostInterfaceState());
        }

        public static bool OmneoHostInterface_Initialize(IntPtr hostInterface, IntPtr factory, uint networkInterfaceIndex, uint nrDanteNodes)
        {
            OmneoHostInterfaceState state = NativeHandles.Get<OmneoHostInterfaceState>(hostInterface);
            if (null == state || null == NativeHandles.Get<OmneoFactoryState>(factory))
            {
                return false;
            }
            state.NetworkInterfaceIndex = networkInterfaceIndex;
            state.Initialized = true;
            return true;
        }

        public static void OmneoHostInterface_Terminate(IntPtr hostInterface)
        {
            OmneoHostInterfaceState state = NativeHandles.Get<OmneoHostInterfaceState>(hostInterface);
            if (null != state)
            {
                state.Initialized = false;
            }
        }

        public static void OmneoHostInterface_Destroy(IntPtr hostInterface)
        {
            NativeHandles.Free(hostInterface);
        }

        /// <summary>
        /// The factory key of the simulated OMNEO devices (32 bytes); a secure connect under the default
        /// identity presents it.
        /// </summary>
        public static byte[] OmneoHostInterface_GetFactoryDefaultPsk()
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                return sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes("OMNEO factory default PSK (stand-in)"));
            }
        }

        public static IntPtr OmneoHostInterfaceWindowsFactory_Create()
        {
            return NativeHandles.New(new OmneoFactoryState());
        }

        public static void OmneoHostInterfaceWindowsFactory_Destroy(IntPtr factory)
        {
            NativeHandles.Free(factory);
        }

        public static ushort OmneoHostInterfaceWindowsFactory_GetNumberOfConnectedControllers(IntPtr factory) => NativeHandles.Get<OmneoFactoryState>(factory)?.NumberOfConnectedControllers ?? 0;

        public static void OmneoHostInterfaceWindowsFactory_SetNumberOfConnectedControllers(IntPtr factory, ushort value)
        {
            OmneoFactoryState state = NativeHandles.Get<OmneoFactoryState>(factory);
            if (null != state)
            {
                state.NumberOfConnectedControllers = value;
            }
        }

        /// <summary>
        /// Hands a helper's event to its handler. The simulated devices raise no helper events.
        /// </summary>
        public static void OmneoHostInterfaceWindowsFactory_HandleEvent(IntPtr factory, void* eventHandler, int eventID, byte* eventData)
        {
        }

        public static bool OmneoHostInterfaceWindowsFactory_GenerateAesKey(IntPtr factory, byte keySize, byte* key)
        {
            if (null == key)
            {
                return false;
            }
            byte[] random = new byte[keySize];
            using (System.Security.Cryptography.RandomNumberGenerator generator = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                generator.GetBytes(random);
            }
            Marshal.Copy(random, 0, (IntPtr)key, keySize);
            return true;
        }
    }

    public static unsafe partial class HostInterfaceNative
    {
        // ---------------------------------------------------------------------------------------------------
        // Maps that OMNEO Dante notifications carry: a simulated device builds them, the event handlers read them.

        private sealed class DanteFlowMapState
        {
            public ushort[] Keys;
            public IntPtr[] Flows;
        }

        private sealed class ReceiveErrorMapState
        {
            public ushort[] Keys;
            public uint[] Counts;
        }

        /// <summary>
        /// A map of flow IDs to native flows (OmneoNetworkDanteFlow* or OmneoNetworkDanteLocalFlow*).
        /// </summary>
        public static void* DanteFlowMap_Create(ushort[] keys, IntPtr[] flows)
        {
            return (void*)NativeHandles.New(new DanteFlowMapState { Keys = (ushort[])keys.Clone(), Flows = (IntPtr[])flows.Clone() });
        }

        public static void DanteFlowMap_GetEntries(void* map, out ushort[] keys, out IntPtr[] flows)
        {
            DanteFlowMapState state = NativeHandles.Get<DanteFlowMapState>((IntPtr)map);
            keys = (null == state) ? new ushort[0] : (ushort[])state.Keys.Clone();
            flows = (null == state) ? new IntPtr[0] : (IntPtr[])state.Flows.Clone();
        }

        /// <summary>
        /// The values of a native Dante flow (OmneoNetworkDanteFlow or OmneoNetworkDanteLocalFlow).
        /// </summary>
        public sealed class DanteFlowState
        {
            public ushort FlowId;
            public uint[] MediaPorts = new uint[0];
            public ushort FramesPerPacket;
            public byte Encoding;
            public float SampleRate;
            public List<KeyValuePair<string, ushort>> Addresses = new List<KeyValuePair<string, ushort>>();
            public float Latency;
            public ushort[] MediaPortsPerSlot = new ushort[0];
            public bool Secure;
            public byte[] SecurityParameters = new byte[0];
            public ushort NrSlots;
            public byte SourceOrSink;
            public uint[] SourceMediaPorts = new uint[0];

            public DanteFlowState Copy()
            {
                DanteFlowState copy = (DanteFlowState)MemberwiseClone();
                copy.Addresses = new List<KeyValuePair<string, ushort>>(Addresses);
                return copy;
            }
        }

        /// <summary>
        /// A native flow with the given values, in a block of the given size (208 for a flow, 192 for a local flow).
        /// </summary>
        public static void* DanteFlow_Create(DanteFlowState state, int size)
        {
            return (void*)NativeHandles.NewBlock(size, state);
        }

        /// <summary>
        /// Binds a copy of the source flow's values to a block allocated by the caller (the wrappers' copy constructors).
        /// </summary>
        public static void* DanteFlow_Copy(void* destination, void* source)
        {
            NativeHandles.Bind((IntPtr)destination, DanteFlow_Get(source).Copy());
            return destination;
        }

        public static DanteFlowState DanteFlow_Get(void* flow)
        {
            return NativeHandles.Get<DanteFlowState>((IntPtr)flow) ?? new DanteFlowState();
        }

        public static bool DanteFlow_Equals(void* left, void* right)
        {
            DanteFlowState l = DanteFlow_Get(left);
            DanteFlowState r = DanteFlow_Get(right);
            return l.FlowId == r.FlowId && l.SourceOrSink == r.SourceOrSink && l.Encoding == r.Encoding && l.NrSlots == r.NrSlots
                && l.MediaPorts.SequenceEqual(r.MediaPorts) && l.Addresses.SequenceEqual(r.Addresses);
        }

        public static void* ReceiveErrorMap_Create(ushort[] keys, uint[] counts)
        {
            return (void*)NativeHandles.New(new ReceiveErrorMapState { Keys = (ushort[])keys.Clone(), Counts = (uint[])counts.Clone() });
        }

        public static void ReceiveErrorMap_GetEntries(void* map, out ushort[] keys, out uint[] counts)
        {
            ReceiveErrorMapState state = NativeHandles.Get<ReceiveErrorMapState>((IntPtr)map);
            keys = (null == state) ? new ushort[0] : (ushort[])state.Keys.Clone();
            counts = (null == state) ? new uint[0] : (uint[])state.Counts.Clone();
        }
    }

    public static unsafe partial class Module1
    {
        public static Ocp1HostInterface* Ocp1HostInterface_Create() => HostInterfaceNative.Ocp1HostInterface_Create();

        public static void Ocp1HostInterface_Destroy() => HostInterfaceNative.Ocp1HostInterface_Destroy();

        public static bool Ocp1HostInterface_Initialize(Ocp1HostInterface* hostInterface, Ocp1HostInterfaceFactory* factory, ushort nrSockets, ushort nrServices, ushort nrBrowsers, SupportedIpControlNetwork supportedNetworks)
            => HostInterfaceNative.Ocp1HostInterface_Initialize(hostInterface, factory, nrSockets, nrServices, nrBrowsers, supportedNetworks);

        public static void Ocp1HostInterface_Terminate(Ocp1HostInterface* hostInterface) => HostInterfaceNative.Ocp1HostInterface_Terminate(hostInterface);

        public static Ocp1ServiceRegisterReply* Ocp1ServiceRegisterReply_Construct(Ocp1ServiceRegisterReply* reply, OnServiceRegisterReplyDelegate callback)
            => HostInterfaceNative.Ocp1ServiceRegisterReply_Construct(reply, callback);

        public static Ocp1ServiceBrowseReply* Ocp1ServiceBrowseReply_Construct(Ocp1ServiceBrowseReply* reply, OnServiceBrowseReplyDelegate callback)
            => HostInterfaceNative.Ocp1ServiceBrowseReply_Construct(reply, callback);
    }
}
