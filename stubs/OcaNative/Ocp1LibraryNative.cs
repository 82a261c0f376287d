// Stand-in for the native OCP.1 library functions that Oca.Ocp1 calls through Ocp1LibraryCpp.LocalMethods:
// the connect parameter block and the OCP.1 network object's sockets. The sockets are
// simulated: the listen ports are reported, no socket is opened.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OcaNative
{
    public static unsafe partial class HostInterfaceNative
    {
        internal sealed class Ocp1NetworkState
        {
            public ushort UdpNotificationSocketPort;
            public ushort SecureListenSocketPort;
            public ushort InsecureListenSocketPort;
            public byte MaximumReceivedUdpEventMessagesProcessed = 1;
            public bool Initialized;
            public bool Started;
            public bool Announced;
            public readonly HashSet<IntPtr> MulticastGroups = new HashSet<IntPtr>();
        }

        /// <summary>
        /// The OCP.1 network object of the local device, with the ports it listens on. Laid out as every
        /// local object: [+8] object number, [+12] lockable, [+16] role (OcaString*).
        /// </summary>
        public static Ocp1Network* Ocp1Network_Create(uint objectNumber, bool lockable, string role, ushort insecureListenSocketPort, ushort secureListenSocketPort)
        {
            byte* native = (byte*)NativeHandles.NewBlock(24, new Ocp1NetworkState { InsecureListenSocketPort = insecureListenSocketPort, SecureListenSocketPort = secureListenSocketPort });
            *(uint*)(native + 8) = objectNumber;
            *(native + 12) = lockable ? (byte)1 : (byte)0;
            *(OcaString**)(native + 16) = ManagedAdditionsNative.OcaString_Create(role ?? string.Empty);
            return (Ocp1Network*)native;
        }

        public static bool Ocp1Network_Initialize(Ocp1Network* network, ushort nrSockets, ushort nrServices, ushort nrBrowsers, uint messageBufferSize)
        {
            Ocp1NetworkState state = NativeHandles.Get<Ocp1NetworkState>((IntPtr)network);
            if (null == state)
            {
                return false;
            }
            state.Initialized = true;
            return true;
        }

        /// <summary>
        /// Starts listening; with exposeOwnServices the local device is announced under the machine's name.
        /// </summary>
        public static bool Ocp1Network_Startup(Ocp1Network* network, bool exposeOwnServices, string[] advertisedServices)
        {
            Ocp1NetworkState state = NativeHandles.Get<Ocp1NetworkState>((IntPtr)network);
            if (null == state || !state.Initialized)
            {
                return false;
            }
            if (exposeOwnServices && !state.Announced)
            {
                AnnounceService(Environment.MachineName, "_oca._tcp.", "local.", Environment.MachineName, "127.0.0.1", state.InsecureListenSocketPort, new string[] { "txtvers=1" });
                state.Announced = true;
            }
            state.Started = true;
            return true;
        }

        public static bool Ocp1Network_Shutdown(Ocp1Network* network)
        {
            Ocp1NetworkState state = NativeHandles.Get<Ocp1NetworkState>((IntPtr)network);
            if (null == state || !state.Started)
            {
                return false;
            }
            if (state.Announced)
            {
                WithdrawService(Environment.MachineName, "_oca._tcp.", "local.");
                state.Announced = false;
            }
            state.Started = false;
            return true;
        }

        static partial void SendDeviceResetMessage(ushort sessionID, ushort port, byte[] resetKey, ref bool sent);

        /// <summary>
        /// The reset message of the network object: the device of the session restarts if the key is its reset key.
        /// </summary>
        public static bool Ocp1Network_SendResetMessage(Ocp1Network* network, ushort sessionID, ushort port, byte[] resetKey)
        {
            Ocp1NetworkState state = NativeHandles.Get<Ocp1NetworkState>((IntPtr)network);
            if (null == state || !state.Started)
            {
                return false;
            }
            bool sent = false;
            SendDeviceResetMessage(sessionID, port, resetKey, ref sent);
            return sent;
        }

        public static void Ocp1Network_Teardown(Ocp1Network* network)
        {
            Ocp1NetworkState state = NativeHandles.Get<Ocp1NetworkState>((IntPtr)network);
            if (null != state)
            {
                state.Initialized = false;
            }
        }

        public static void Ocp1Network_Destroy(Ocp1Network* network)
        {
            NativeHandles.Free((IntPtr)network);
        }

        internal static Ocp1NetworkState Ocp1Network(Ocp1Network* network)
        {
            return NativeHandles.Get<Ocp1NetworkState>((IntPtr)network) ?? new Ocp1NetworkState();
        }
    }

    public static unsafe partial class Ocp1LibraryCpp
    {
        public static unsafe partial class LocalMethods
        {
            public static void* @new(UIntPtr size)
            {
                return (void*)Marshal.AllocHGlobal((IntPtr)(long)(ulong)size);
            }

            public static void delete(void* block, UIntPtr size)
            {
                if (null != block)
                {
                    Marshal.FreeHGlobal((IntPtr)block);
                }
            }

            // Ocp1ConnectParameters

            public static Ocp1ConnectParameters* Ocp1ConnectParameters_Construct(Ocp1ConnectParameters* parameters, OcaString* destHostOrIPAddress, ushort port, SocketNetworkProtocolType protocol, IOcp1ServiceBrowser* serviceBrowser, OcaString* deviceName, bool secure, OcaString* pskIdentity)
            {
                return HostInterfaceNative.Ocp1ConnectParameters_ConstructWithPsk(parameters, destHostOrIPAddress, port, protocol, serviceBrowser, deviceName, secure, pskIdentity, null);
            }

            public static ushort Ocp1ConnectParameters_GetPort(Ocp1ConnectParameters* parameters)
            {
                return HostInterfaceNative.ConnectParameters(parameters)?.Port ?? 0;
            }

            public static SocketNetworkProtocolType Ocp1ConnectParameters_GetSocketNetworkProtocolType(Ocp1ConnectParameters* parameters)
            {
                return HostInterfaceNative.ConnectParameters(parameters)?.SocketNetworkProtocolType ?? SocketNetworkProtocolType.Tcp;
            }

            public static bool Ocp1ConnectParameters_GetSecure(Ocp1ConnectParameters* parameters)
            {
                return HostInterfaceNative.ConnectParameters(parameters)?.Secure ?? false;
            }

            // Ocp1Network

            public static bool Ocp1Network_OpenUdpNotificationSocket(Ocp1Network* network, ushort port)
            {
                HostInterfaceNative.Ocp1Network(network).UdpNotificationSocketPort = port;
                return true;
            }

            public static bool Ocp1Network_CloseUdpNotificationSocket(Ocp1Network* network)
            {
                HostInterfaceNative.Ocp1Network(network).UdpNotificationSocketPort = 0;
                return true;
            }

            public static ushort Ocp1Network_GetUdpNotificationSocketPort(Ocp1Network* network) => HostInterfaceNative.Ocp1Network(network).UdpNotificationSocketPort;

            public static ushort Ocp1Network_GetSecureListenSocketPort(Ocp1Network* network) => HostInterfaceNative.Ocp1Network(network).SecureListenSocketPort;

            public static ushort Ocp1Network_GetInsecureListenSocketPort(Ocp1Network* network) => HostInterfaceNative.Ocp1Network(network).InsecureListenSocketPort;

            public static byte Ocp1Network_GetMaximumReceivedUdpEventMessagesProcessed(Ocp1Network* network) => HostInterfaceNative.Ocp1Network(network).MaximumReceivedUdpEventMessagesProcessed;

            public static void Ocp1Network_SetMaximumReceivedUdpEventMessagesProcessed(Ocp1Network* network, byte value) => HostInterfaceNative.Ocp1Network(network).MaximumReceivedUdpEventMessagesProcessed = value;

            public static bool Ocp1Network_JoinUdpNotificationMulticastGroup(Ocp1Network* network, Ocp1NetworkAddress* address) => HostInterfaceNative.Ocp1Network(network).MulticastGroups.Add((IntPtr)address) || true;

            public static bool Ocp1Network_LeaveUdpNotificationMulticastGroup(Ocp1Network* network, Ocp1NetworkAddress* address) => HostInterfaceNative.Ocp1Network(network).MulticastGroups.Remove((IntPtr)address);

            public static bool Ocp1Network_IsSessionIDValid(Ocp1Network* network, ushort sessionID) => HostInterfaceNative.IsSessionValid(sessionID);
        }
    }
}
