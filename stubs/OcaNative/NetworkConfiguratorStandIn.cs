// Stand-in for the network object (OcaNetwork, object number 9000) of the simulated PRAESENSA devices: the native
// functions behind OcaNetworkProxy.GetSystemInterfaces and
// SetSystemInterfaces. A device's IP interfaces are the <systemInterface> elements of its <device> in the data file
// (DeviceNetwork.DataFile). A write is checked and kept as pending; like a real device, it takes effect when the device
// is reset and comes back: a static interface gets the
// written values, a DHCP interface the address its DHCP server hands out (dhcpAddress, dhcpPrefix, dhcpGateway).
// Values are in the OCP.1 encoding of the interface handle (Ocp1NetworkSystemInterfaceID, Oca.Ocp1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace OcaNative
{
    public static unsafe class NetworkConfiguratorStandIn
    {
        public const uint NetworkObjectNumber = 9000;
        private const byte AutoDhcp = 2;
        private const byte StaticIp = 3;

        private sealed class SystemInterface
        {
            public uint Index;
            public string IpAddress = "";
            public byte SubnetMaskLength;
            public string DefaultGateway = "";
            public string DnsServer = "";
            public string DnsDomainName = "";
            public bool LinkUp = true;
            public ulong AdapterSpeed;
            public byte IpParametersType;
            public byte[] MacAddress = new byte[6];
            public string DhcpAddress = "";
            public byte DhcpSubnetMaskLength;
            public string DhcpGateway = "";

            public SystemInterface Copy() => (SystemInterface)MemberwiseClone();
        }

        private sealed class NetworkObject
        {
            public List<SystemInterface> Interfaces;
            public List<SystemInterface> Pending;
        }

        private static readonly object s_lock = new object();
        private static readonly Dictionary<SimulatedDevice, NetworkObject> s_networks = new Dictionary<SimulatedDevice, NetworkObject>();

        private static NetworkObject Network(SimulatedDevice device)
        {
            NetworkObject network;
            if (!s_networks.TryGetValue(device, out network))
            {
                XElement element = XDocument.Load(DeviceNetwork.DataFile).Root.Elements("device").FirstOrDefault(d => (string)d.Attribute("name") == device.Name);
                List<SystemInterface> interfaces = (null == element) ? new List<SystemInterface>() : element.Elements("systemInterface").Select(Read).ToList();
                network = (0 == interfaces.Count) ? null : new NetworkObject { Interfaces = interfaces };
                s_networks[device] = network;
            }
            return network;
        }

        private static SystemInterface Read(XElement e)
        {
            string mac = (string)e.Attribute("mac") ?? "00:00:00:00:00:00";
            return new SystemInterface
            {
                Index = (uint)e.Attribute("index"),
                IpAddress = (string)e.Attribute("ipAddress") ?? "",
                SubnetMaskLength = (byte)(uint)e.Attribute("prefix"),
                DefaultGateway = (string)e.Attribute("gateway") ?? "",
                DnsServer = (string)e.Attribute("dns") ?? "",
                DnsDomainName = (string)e.Attribute("domain") ?? "",
                AdapterSpeed = (ulong?)e.Attribute("speed") ?? 1000000000UL,
                IpParametersType = "dhcp" == (string)e.Attribute("mode") ? AutoDhcp : StaticIp,
                MacAddress = mac.Split(':').Select(b => byte.Parse(b, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray(),
                DhcpAddress = (string)e.Attribute("dhcpAddress") ?? "",
                DhcpSubnetMaskLength = (byte)((uint?)e.Attribute("dhcpPrefix") ?? 24),
                DhcpGateway = (string)e.Attribute("dhcpGateway") ?? ""
            };
        }

        /// <summary>The network object of the session's device.</summary>
        private static OcaStatus Find(ushort sessionID, uint targetONo, out NetworkObject network)
        {
            network = null;
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            network = Network(device);
            if (null == network || NetworkObjectNumber != targetONo)
            {
                return OcaStatus.BadONo;
            }
            return OcaStatus.OK;
        }

        /// <summary>A reset device comes back with its pending write applied.</summary>
        public static void Restart(SimulatedDevice device)
        {
            lock (s_lock)
            {
                NetworkObject network;
                if (s_networks.TryGetValue(device, out network) && null != network && null != network.Pending)
                {
                    network.Interfaces = network.Pending;
                    network.Pending = null;
                }
            }
        }

        public static OcaStatus GetSystemInterfaces(ushort sessionID, uint targetONo, out NativeNetworkSystemInterfaceList* systemInterfaces)
        {
            systemInterfaces = null;
            lock (s_lock)
            {
                NetworkObject network;
                OcaStatus status = Find(sessionID, targetONo, out network);
                if (OcaStatus.OK != status)
                {
                    return status;
                }
                int size = sizeof(OcaNetworkSystemInterfaceID);
                byte* elements = (byte*)NativeMemory.Alloc(size * Math.Max(1, network.Interfaces.Count));
                for (int i = 0; i < network.Interfaces.Count; i++)
                {
                    OcaNetworkSystemInterfaceID* native = (OcaNetworkSystemInterfaceID*)(elements + (size * i));
                    SetBlob(&native->SystemInterfaceHandle, Encode(network.Interfaces[i]));
                    SetBlob(&native->MyNetworkAddress.Value, EncodeAddress(network.Interfaces[i].IpAddress));
                }
                systemInterfaces = (NativeNetworkSystemInterfaceList*)NativeMemory.Alloc(sizeof(NativeNetworkSystemInterfaceList));
                systemInterfaces->pBase = (int)(long)elements;
                systemInterfaces->pCurrentElement = (int)(long)(elements + (size * network.Interfaces.Count));
                return OcaStatus.OK;
            }
        }

        /// <summary>
        /// Checks the written interfaces: each must exist on the device, and a static one needs an IPv4 address and a
        /// prefix of at most 32 (ParameterError otherwise, nothing kept).
        /// </summary>
        public static OcaStatus SetSystemInterfaces(ushort sessionID, uint targetONo, IntPtr[] systemInterfaces)
        {
            lock (s_lock)
            {
                NetworkObject network;
                OcaStatus status = Find(sessionID, targetONo, out network);
                if (OcaStatus.OK != status)
                {
                    return status;
                }
                List<SystemInterface> pending = network.Interfaces.Select(i => i.Copy()).ToList();
                foreach (IntPtr pointer in systemInterfaces)
                {
                    SystemInterface written = Decode(BlobBytes(&((OcaNetworkSystemInterfaceID*)pointer)->SystemInterfaceHandle));
                    SystemInterface target = pending.FirstOrDefault(i => i.Index == written.Index);
                    IPAddress address;
                    if (null == target || (StaticIp == written.IpParametersType &&
                        (!IPAddress.TryParse(written.IpAddress, out address) || written.SubnetMaskLength > 32)) ||
                        (StaticIp != written.IpParametersType && AutoDhcp != written.IpParametersType))
                    {
                        return OcaStatus.ParameterError;
                    }
                    target.IpParametersType = written.IpParametersType;
                    if (StaticIp == written.IpParametersType)
                    {
                        target.IpAddress = written.IpAddress;
                        target.SubnetMaskLength = written.SubnetMaskLength;
                        target.DefaultGateway = written.DefaultGateway;
                        target.DnsServer = written.DnsServer;
                        target.DnsDomainName = written.DnsDomainName;
                    }
                    else
                    {
                        target.IpAddress = target.DhcpAddress;
                        target.SubnetMaskLength = target.DhcpSubnetMaskLength;
                        target.DefaultGateway = target.DhcpGateway;
                    }
                }
                network.Pending = pending;
                return OcaStatus.OK;
            }
        }

        // ---------------------------------------------------------------------------------------------------
        // OCP.1 encoding: big-endian integers, strings as a 2-byte length and UTF-8.

        private static byte[] Encode(SystemInterface value)
        {
            List<byte> data = new List<byte>();
            WriteUint32(data, value.Index);
            WriteString(data, value.IpAddress);
            data.Add(value.SubnetMaskLength);
            WriteString(data, value.DefaultGateway);
            WriteString(data, value.DnsServer);
            WriteString(data, value.DnsDomainName);
            data.Add(value.LinkUp ? (byte)1 : (byte)0);
            WriteUint32(data, (uint)(value.AdapterSpeed >> 32));
            WriteUint32(data, (uint)value.AdapterSpeed);
            data.Add(value.IpParametersType);
            data.AddRange(value.MacAddress);
            return data.ToArray();
        }

        private static byte[] EncodeAddress(string host)
        {
            List<byte> data = new List<byte>();
            WriteString(data, host);
            data.Add(0);
            data.Add(0);
            return data.ToArray();
        }

        private static SystemInterface Decode(byte[] data)
        {
            int offset = 0;
            SystemInterface value = new SystemInterface();
            value.Index = ReadUint32(data, ref offset);
            value.IpAddress = ReadString(data, ref offset);
            value.SubnetMaskLength = data[offset++];
            value.DefaultGateway = ReadString(data, ref offset);
            value.DnsServer = ReadString(data, ref offset);
            value.DnsDomainName = ReadString(data, ref offset);
            value.LinkUp = 0 != data[offset++];
            value.AdapterSpeed = ((ulong)ReadUint32(data, ref offset) << 32) | ReadUint32(data, ref offset);
            value.IpParametersType = data[offset++];
            return value;
        }

        private static void WriteUint32(List<byte> data, uint value)
        {
            data.Add((byte)(value >> 24));
            data.Add((byte)(value >> 16));
            data.Add((byte)(value >> 8));
            data.Add((byte)value);
        }

        private static void WriteString(List<byte> data, string value)
        {
            byte[] text = Encoding.UTF8.GetBytes(value ?? string.Empty);
            // The length written here counts UTF-8 bytes, whereas OCP.1 gives a string's length in
            // Unicode characters. The two agree only for ASCII text, and ReadString reads it back
            // as the same byte count.
            data.Add((byte)(text.Length >> 8));
            data.Add((byte)text.Length);
            data.AddRange(text);
        }

        private static uint ReadUint32(byte[] data, ref int offset)
        {
            uint value = ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
            offset += 4;
            return value;
        }

        private static string ReadString(byte[] data, ref int offset)
        {
            int length = (data[offset] << 8) | data[offset + 1];
            string value = Encoding.UTF8.GetString(data, offset + 2, length);
            offset += 2 + length;
            return value;
        }

        private static byte[] BlobBytes(OcaBlob* blob)
        {
            byte[] bytes = new byte[blob->Size];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = blob->Data[i];
            }
            return bytes;
        }

        private static void SetBlob(OcaBlob* blob, byte[] bytes)
        {
            byte* data = (byte*)NativeMemory.Alloc(Math.Max(bytes.Length, 1));
            for (int i = 0; i < bytes.Length; i++)
            {
                data[i] = bytes[i];
            }
            blob->Size = (ushort)bytes.Length;
            blob->Data = data;
        }
    }
}
