using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Ocp1;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo
{
    /// <summary>
    /// The OMNEO OCP.1 network object of the local device: it listens for OCP.1 controllers on the
    /// chosen system interfaces, advertises the device, and describes those interfaces.
    /// </summary>
    public class OmneoOcp1Network : Ocp1Network
    {
        /// <summary>
        /// The OCP.1 listen ports of the local device (insecure and secure).
        /// </summary>
        private const ushort InsecureListenPort = 65000;

        private const ushort SecureListenPort = 65001;

        public static OcaClassID ClassID => new OcaClassID(1, 2, 2, 1, 0xA001);

        /// <summary>
        /// The connections to devices still being set up: the connects entered and not yet returned.
        /// </summary>
        public int NumberOfPendingConnections => Oca.Ocf.OcaCommandHandlerController.Instance.NumberOfPendingConnections;

        [SecurityCritical]
        private unsafe global::OcaNative.Ocp1Network* m_native;

        private readonly List<Ocp1NetworkSystemInterfaceID> m_systemInterfaces;

        private readonly List<string> m_advertisedServices;

        private readonly bool m_exposeOwnServices;

        private readonly List<OmneoDeviceType> m_deviceTypes;

        private bool m_disposedOmneo;

        /// <param name="objectNumber">The object number of the network object.</param>
        /// <param name="lockable">Whether controllers may lock it.</param>
        /// <param name="systemInterfaces">The interfaces to use; empty for all.</param>
        /// <param name="advertisedServices">Further services to advertise.</param>
        /// <param name="exposeOwnServices">Whether the device's own services are advertised.</param>
        /// <param name="deviceTypes">The kinds of OMNEO device this device announces itself as.</param>
        public unsafe OmneoOcp1Network(OcaONo objectNumber, OcaBoolean lockable, List<Ocp1NetworkSystemInterfaceID> systemInterfaces, List<string> advertisedServices, OcaBoolean exposeOwnServices, List<OmneoDeviceType> deviceTypes)
        {
            m_systemInterfaces = new List<Ocp1NetworkSystemInterfaceID>(systemInterfaces ?? new List<Ocp1NetworkSystemInterfaceID>());
            m_advertisedServices = new List<string>(advertisedServices ?? new List<string>());
            m_exposeOwnServices = (bool)exposeOwnServices;
            m_deviceTypes = new List<OmneoDeviceType>(deviceTypes ?? new List<OmneoDeviceType>());
            m_native = HostInterfaceNative.Ocp1Network_Create((uint)objectNumber, (bool)lockable, "OmneoOcp1Network", InsecureListenPort, SecureListenPort);
        }

        protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

        public unsafe OcaBoolean Initialize(OcaUint16 nrSockets, OcaUint16 nrServices, OcaUint16 nrBrowsers, OcaUint32 messageBufferSize)
        {
            bool initialized = HostInterfaceNative.Ocp1Network_Initialize(m_native, nrSockets, nrServices, nrBrowsers, messageBufferSize);
            GC.KeepAlive(this);
            return initialized;
        }

        /// <summary>
        /// Opens the listen sockets and starts advertising.
        /// </summary>
        public unsafe OcaStatus Startup()
        {
            bool started = HostInterfaceNative.Ocp1Network_Startup(m_native, m_exposeOwnServices, m_advertisedServices.ToArray());
            GC.KeepAlive(this);
            return started ? OcaStatus.OK : OcaStatus.ProcessingFailed;
        }

        public unsafe OcaStatus Shutdown()
        {
            bool stopped = HostInterfaceNative.Ocp1Network_Shutdown(m_native);
            GC.KeepAlive(this);
            return stopped ? OcaStatus.OK : OcaStatus.ProcessingFailed;
        }

        /// <summary>
        /// Releases what Initialize set up; Initialize may be called again after it.
        /// </summary>
        public unsafe void Teardown()
        {
            HostInterfaceNative.Ocp1Network_Teardown(m_native);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Describes the system interfaces the network uses: those given to the constructor, or every
        /// interface that is up when none was given.
        /// </summary>
        public OcaStatus GetSystemInterfaces(out ReadOnlyCollection<OcaNetworkSystemInterfaceID> systemInterfaces)
        {
            List<OcaNetworkSystemInterfaceID> result = new List<OcaNetworkSystemInterfaceID>();
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            if (0 == m_systemInterfaces.Count)
            {
                foreach (NetworkInterface adapter in adapters.Where(a => OperationalStatus.Up == a.OperationalStatus))
                {
                    uint index = InterfaceIndex(adapter);
                    if (0 != index)
                    {
                        result.Add(Describe(index, adapter));
                    }
                }
            }
            else
            {
                foreach (Ocp1NetworkSystemInterfaceID systemInterface in m_systemInterfaces)
                {
                    uint index = systemInterface.InterfaceIndex;
                    NetworkInterface adapter = adapters.FirstOrDefault(a => InterfaceIndex(a) == index);
                    result.Add((null == adapter) ? systemInterface : Describe(index, adapter));
                }
            }
            systemInterfaces = new ReadOnlyCollection<OcaNetworkSystemInterfaceID>(result);
            return OcaStatus.OK;
        }

        private static uint InterfaceIndex(NetworkInterface adapter)
        {
            try
            {
                IPv4InterfaceProperties properties = adapter.GetIPProperties().GetIPv4Properties();
                return (null == properties) ? 0u : (uint)properties.Index;
            }
            catch (NetworkInformationException)
            {
                return 0u;
            }
        }

        private static Ocp1NetworkSystemInterfaceID Describe(uint index, NetworkInterface adapter)
        {
            IPInterfaceProperties properties = adapter.GetIPProperties();
            UnicastIPAddressInformation address = properties.UnicastAddresses.FirstOrDefault(a => AddressFamily.InterNetwork == a.Address.AddressFamily);
            string ipAddress = (null == address) ? string.Empty : address.Address.ToString();
            byte subnetMaskLength = (null == address || null == address.IPv4Mask) ? (byte)0 : (byte)address.IPv4Mask.GetAddressBytes().Sum(b => Convert.ToString(b, 2).Count(c => '1' == c));
            GatewayIPAddressInformation gateway = properties.GatewayAddresses.FirstOrDefault(g => AddressFamily.InterNetwork == g.Address.AddressFamily);
            string defaultGateway = (null == gateway) ? string.Empty : gateway.Address.ToString();
            string dnsServer = string.Join(",", properties.DnsAddresses.Where(d => AddressFamily.InterNetwork == d.AddressFamily).Select(d => d.ToString()));
            bool dhcp = false;
            try
            {
                dhcp = properties.GetIPv4Properties().IsDhcpEnabled;
            }
            catch (PlatformNotSupportedException)
            {
            }
            Ocp1IPParametersType ipParametersType = (null == address) ? Ocp1IPParametersType.IPPARAMETERSTYPE_UNKNOWN : dhcp ? Ocp1IPParametersType.IPPARAMETERSTYPE_AUTODHCP : ipAddress.StartsWith("169.254.", StringComparison.Ordinal) ? Ocp1IPParametersType.IPPARAMETERSTYPE_STATICLINKLOCAL : Ocp1IPParametersType.IPPARAMETERSTYPE_STATICIP;
            byte[] mac = adapter.GetPhysicalAddress().GetAddressBytes();
            byte[] macAddress = new byte[6];
            Array.Copy(mac, macAddress, Math.Min(mac.Length, macAddress.Length));
            ulong adapterSpeed = (ulong)Math.Max(adapter.Speed, 0L);
            return new Ocp1NetworkSystemInterfaceID(index, new OcaString(ipAddress), subnetMaskLength, new OcaString(defaultGateway), new OcaString(dnsServer), new OcaString(properties.DnsSuffix ?? string.Empty), OperationalStatus.Up == adapter.OperationalStatus, adapterSpeed, ipParametersType, new OcaBlobFixedLen((ushort)6, macAddress));
        }

        /// <summary>
        /// Sends the reset message with the key to the device of the session, on the given port; a device
        /// holding that reset key restarts with the network settings written to it.
        /// </summary>
        public unsafe bool SendResetMessageToDevice(OcaSessionID sessionID, OcaUint16 port, OcaBlobFixedLen resetKey)
        {
            if (null == resetKey)
            {
                throw new ArgumentNullException("resetKey");
            }
            byte[] key = resetKey.GetValue().Select(b => (byte)b).ToArray();
            bool sent = HostInterfaceNative.Ocp1Network_SendResetMessage(m_native, (ushort)sessionID, port, key);
            GC.KeepAlive(this);
            return sent;
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (!m_disposedOmneo)
            {
                HostInterfaceNative.Ocp1Network_Destroy(m_native);
                m_native = null;
            }
            m_disposedOmneo = true;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The OMNEO audio network object of a device (Dante based).
    /// </summary>
    public static class OmneoNetworkDante
    {
        public static OcaClassID ClassID => new OcaClassID(1, 2, 2, 0xA002);
    }
}
