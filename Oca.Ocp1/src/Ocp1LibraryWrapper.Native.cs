using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Oca.Ocp1
{
	/// <summary>
	/// The native half of Ocp1ConnectParameters: the parameter block and the members read from it.
	/// </summary>
	public sealed partial class Ocp1ConnectParameters
	{
		private const int NativeSize = 144;

		[SecurityCritical]
		private unsafe global::OcaNative.Ocp1ConnectParameters* m_native;

		/// <summary>
		/// The browser given to the constructor; the parameter block holds only its native pointer.
		/// </summary>
		private Ocp1ServiceBrowser m_serviceBrowser;

		/// <summary>
		/// As the seven-argument form, with the pre-shared key to use for a secure connection instead
		/// of the key stored under pskIdentity.
		/// </summary>
		public unsafe Ocp1ConnectParameters(
				OcaString destHostOrIPAddress,
				OcaUint16 port,
				SocketNetworkProtocolType socketNetworkProtocolType,
				Ocp1ServiceBrowser serviceBrowser,
				OcaString deviceName,
				OcaBoolean bSecure,
				OcaString pskIdentity,
				byte[] psk)
		{
			m_native = null;
			if (null == destHostOrIPAddress) {
				throw new ArgumentNullException("destHostOrIPAddress");
			}
			if (null == deviceName) {
				throw new ArgumentNullException("deviceName");
			}
			if (null == pskIdentity) {
				throw new ArgumentNullException("pskIdentity");
			}
			var p = (global::OcaNative.Ocp1ConnectParameters*)global::OcaNative.Ocp1LibraryCpp.LocalMethods.@new((UIntPtr)NativeSize);
			bool constructed = false;
			global::OcaNative.Ocp1ConnectParameters* native;
			try {
				native = (null != p) ? HostInterfaceNative.Ocp1ConnectParameters_ConstructWithPsk(p, destHostOrIPAddress.op_Implicit(), (ushort)port, (global::OcaNative.SocketNetworkProtocolType)socketNetworkProtocolType, (null == (object)serviceBrowser) ? null : serviceBrowser.op_Implicit(), deviceName.op_Implicit(), (bool)bSecure, pskIdentity.op_Implicit(), psk) : null;
				constructed = true;
			} finally {
				if (!constructed) {
					global::OcaNative.Ocp1LibraryCpp.LocalMethods.delete(p, (UIntPtr)NativeSize);
				}
			}
			m_native = native;
			m_serviceBrowser = serviceBrowser;
			GC.KeepAlive(destHostOrIPAddress);
			GC.KeepAlive(deviceName);
			GC.KeepAlive(pskIdentity);
			GC.KeepAlive(this);
		}

		~Ocp1ConnectParameters()
		{
			Dispose(false);
		}

		public unsafe OcaString DestinationHostOrIPAddress
		{
			get {
				var result = new OcaString(HostInterfaceNative.Ocp1ConnectParameters_GetDestinationHostOrIPAddress(m_native));
				GC.KeepAlive(this);
				return result;
			}
		}

		public Ocp1ServiceBrowser ServiceBrowser
		{
			get {
				// The eight-argument form keeps the browser it was given; the seven-argument form has
				// only the native pointer in the parameter block, which a new wrapper is made for.
				if (null != (object)m_serviceBrowser) {
					return m_serviceBrowser;
				}
				unsafe {
					var browser = HostInterfaceNative.Ocp1ConnectParameters_GetServiceBrowser(m_native);
					GC.KeepAlive(this);
					return (null == browser) ? null : (Ocp1ServiceBrowser)browser;
				}
			}
		}

		public unsafe OcaString DeviceName
		{
			get {
				var result = new OcaString(HostInterfaceNative.Ocp1ConnectParameters_GetDeviceName(m_native));
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe OcaString PskIdentity
		{
			get {
				var result = new OcaString(HostInterfaceNative.Ocp1ConnectParameters_GetPskIdentity(m_native));
				GC.KeepAlive(this);
				return result;
			}
		}

		protected override unsafe IntPtr NativeParameters => (IntPtr)m_native;

		/// <summary>
		/// Releases the parameter block (the finalizer path of Dispose).
		/// </summary>
		private unsafe void ReleaseNative()
		{
			if (null != m_native) {
				HostInterfaceNative.Ocp1ConnectParameters_Destroy(m_native);
				global::OcaNative.Ocp1LibraryCpp.LocalMethods.delete(m_native, (UIntPtr)NativeSize);
				m_native = null;
			}
		}
	}

	/// <summary>
	/// The native half of Ocp1Network: the OCP.1 network object of the local device.
	/// </summary>
	public partial class Ocp1Network
	{
		/// <summary>
		/// DNS-SD registration types of secure and insecure OCP.1 devices (AES70-3).
		/// </summary>
		public static readonly string SecureRegistrationType = "_ocasec._tcp";

		public static readonly string InsecureRegistrationType = "_oca._tcp";

		public static readonly string LocalRegistrationDomain = Ocp1HostInterface.LocalRegistrationDomain;

		private bool m_bDisposed;

		[SecurityCritical]
		private unsafe global::OcaNative.Ocp1Network* m_native;

		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private unsafe void ReleaseNative()
		{
			if (null != m_native) {
				HostInterfaceNative.Ocp1Network_Destroy(m_native);
				m_native = null;
			}
		}
	}

	/// <summary>
	/// An OCP.1 network address: a host name or IP address and a port, carried as the OCP.1 encoding of
	/// the two (a 2-byte length and the UTF-8 text, then the 2-byte port, big-endian).
	/// </summary>
	[Serializable]
	public class Ocp1NetworkAddress : OcaNetworkAddress
	{
		public Ocp1NetworkAddress(OcaString destHostOrIPAddress, OcaUint16 port)
			: base(new OcaBlob(Encode(destHostOrIPAddress, port)))
		{
		}

		protected Ocp1NetworkAddress(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public OcaString DestinationHostOrIPAddress
		{
			get {
				byte[] data = Bytes(Value);
				int length = (data[0] << 8) | data[1];
				return new OcaString(Encoding.UTF8.GetString(data, 2, length));
			}
		}

		public OcaUint16 Port
		{
			get {
				byte[] data = Bytes(Value);
				int offset = 2 + ((data[0] << 8) | data[1]);
				return (ushort)((data[offset] << 8) | data[offset + 1]);
			}
		}

		private static byte[] Encode(OcaString destHostOrIPAddress, OcaUint16 port)
		{
			if (null == destHostOrIPAddress) {
				throw new ArgumentNullException("destHostOrIPAddress");
			}
			List<byte> data = new List<byte>();
			Ocp1Encoding.Write(data, destHostOrIPAddress.Value);
			Ocp1Encoding.Write(data, (ushort)port);
			return data.ToArray();
		}

		/// <summary>
		/// The native address, as the native socket calls take it.
		/// </summary>
		public static unsafe implicit operator global::OcaNative.Ocp1NetworkAddress*(Ocp1NetworkAddress value) => (global::OcaNative.Ocp1NetworkAddress*)value.op_Implicit();

		internal static byte[] Bytes(OcaBlob blob)
		{
			OcaUint8[] data = blob.GetData();
			byte[] bytes = new byte[data.Length];
			for (int i = 0; i < data.Length; i++) {
				bytes[i] = data[i];
			}
			return bytes;
		}
	}

	/// <summary>
	/// How a network interface got its IP parameters.
	/// </summary>
	public enum Ocp1IPParametersType : byte
	{
		IPPARAMETERSTYPE_UNKNOWN = 0,
		IPPARAMETERSTYPE_STATICLINKLOCAL = 1,
		IPPARAMETERSTYPE_AUTODHCP = 2,
		IPPARAMETERSTYPE_STATICIP = 3
	}

	/// <summary>
	/// An OCP.1 system interface: one network interface of a device with its IP parameters. Its values
	/// are carried in the system interface handle in OCP.1 encoding (interface index, IP address, subnet
	/// mask length, gateway, DNS server, DNS domain, link up, adapter speed, IP parameters type, MAC).
	/// </summary>
	[Serializable]
	public class Ocp1NetworkSystemInterfaceID : OcaNetworkSystemInterfaceID
	{
		private const int MacAddressLength = 6;

		private OcaUint32 m_interfaceIndex;

		private OcaString m_ipAddress;

		private OcaUint8 m_subnetMaskLength;

		private OcaString m_defaultGateway;

		private OcaString m_dnsServer;

		private OcaString m_dnsDomainName;

		private OcaBoolean m_linkUp;

		private OcaUint64 m_adapterSpeed;

		private Ocp1IPParametersType m_ipParametersType;

		private OcaBlobFixedLen m_macAddress;

		/// <summary>
		/// The local interface with the given index; its parameters are filled in by the network.
		/// </summary>
		public Ocp1NetworkSystemInterfaceID(OcaUint32 interfaceIndex)
			: this(interfaceIndex, new OcaString(string.Empty), (byte)0, new OcaString(string.Empty), new OcaString(string.Empty), new OcaString(string.Empty), false, 0UL, Ocp1IPParametersType.IPPARAMETERSTYPE_UNKNOWN, new OcaBlobFixedLen((ushort)MacAddressLength, new byte[MacAddressLength]))
		{
		}

		public Ocp1NetworkSystemInterfaceID(OcaUint32 interfaceIndex, OcaString ipAddress, OcaUint8 subnetMaskLength, OcaString defaultGateway, OcaString dnsServer, OcaString dnsDomainName, OcaBoolean linkUp, OcaUint64 adapterSpeed, Ocp1IPParametersType ipParametersType, OcaBlobFixedLen macAddress)
			: base(new OcaBlob(Encode(interfaceIndex, ipAddress, subnetMaskLength, defaultGateway, dnsServer, dnsDomainName, linkUp, adapterSpeed, ipParametersType, macAddress)), new Ocp1NetworkAddress(ipAddress, (ushort)0))
		{
			m_interfaceIndex = interfaceIndex;
			m_ipAddress = ipAddress;
			m_subnetMaskLength = subnetMaskLength;
			m_defaultGateway = defaultGateway;
			m_dnsServer = dnsServer;
			m_dnsDomainName = dnsDomainName;
			m_linkUp = linkUp;
			m_adapterSpeed = adapterSpeed;
			m_ipParametersType = ipParametersType;
			m_macAddress = macAddress;
		}

		public OcaUint32 InterfaceIndex => m_interfaceIndex;

		public OcaString IpAddress => m_ipAddress;

		public OcaUint8 SubnetMaskLength => m_subnetMaskLength;

		public OcaString DefaultGateway => m_defaultGateway;

		public OcaString DnsServer => m_dnsServer;

		public OcaString DnsDomainName => m_dnsDomainName;

		public OcaBoolean LinkUp => m_linkUp;

		public OcaUint64 AdapterSpeed => m_adapterSpeed;

		public Ocp1IPParametersType IpParametersType => m_ipParametersType;

		public OcaBlobFixedLen MacAddress => m_macAddress;

		/// <summary>
		/// Reads the OCP.1 values out of a system interface as a device reports it.
		/// </summary>
		public static Ocp1NetworkSystemInterfaceID CreateFromBase(OcaNetworkSystemInterfaceID systemInterface)
		{
			if (null == systemInterface) {
				throw new ArgumentNullException("systemInterface");
			}
			byte[] data = Ocp1NetworkAddress.Bytes(systemInterface.SystemInterfaceHandle);
			int offset = 0;
			uint interfaceIndex = Ocp1Encoding.ReadUint32(data, ref offset);
			string ipAddress = Ocp1Encoding.ReadString(data, ref offset);
			byte subnetMaskLength = data[offset++];
			string defaultGateway = Ocp1Encoding.ReadString(data, ref offset);
			string dnsServer = Ocp1Encoding.ReadString(data, ref offset);
			string dnsDomainName = Ocp1Encoding.ReadString(data, ref offset);
			bool linkUp = 0 != data[offset++];
			ulong adapterSpeed = Ocp1Encoding.ReadUint64(data, ref offset);
			Ocp1IPParametersType ipParametersType = (Ocp1IPParametersType)data[offset++];
			byte[] macAddress = new byte[MacAddressLength];
			Array.Copy(data, offset, macAddress, 0, MacAddressLength);
			return new Ocp1NetworkSystemInterfaceID(interfaceIndex, new OcaString(ipAddress), subnetMaskLength, new OcaString(defaultGateway), new OcaString(dnsServer), new OcaString(dnsDomainName), linkUp, adapterSpeed, ipParametersType, new OcaBlobFixedLen((ushort)MacAddressLength, macAddress));
		}

		private static byte[] Encode(OcaUint32 interfaceIndex, OcaString ipAddress, OcaUint8 subnetMaskLength, OcaString defaultGateway, OcaString dnsServer, OcaString dnsDomainName, OcaBoolean linkUp, OcaUint64 adapterSpeed, Ocp1IPParametersType ipParametersType, OcaBlobFixedLen macAddress)
		{
			if (null == ipAddress || null == defaultGateway || null == dnsServer || null == dnsDomainName || null == macAddress) {
				throw new ArgumentNullException(null == ipAddress ? "ipAddress" : null == defaultGateway ? "defaultGateway" : null == dnsServer ? "dnsServer" : null == dnsDomainName ? "dnsDomainName" : "macAddress");
			}
			List<byte> data = new List<byte>();
			Ocp1Encoding.Write(data, (uint)interfaceIndex);
			Ocp1Encoding.Write(data, ipAddress.Value);
			data.Add((byte)subnetMaskLength);
			Ocp1Encoding.Write(data, defaultGateway.Value);
			Ocp1Encoding.Write(data, dnsServer.Value);
			Ocp1Encoding.Write(data, dnsDomainName.Value);
			data.Add((bool)linkUp ? (byte)1 : (byte)0);
			Ocp1Encoding.Write(data, (ulong)adapterSpeed);
			data.Add((byte)ipParametersType);
			OcaUint8[] mac = macAddress.GetValue();
			for (int i = 0; i < MacAddressLength; i++) {
				data.Add(i < mac.Length ? (byte)mac[i] : (byte)0);
			}
			return data.ToArray();
		}
	}

	/// <summary>
	/// The OCP.1 encoding of the basic values (AES70-3): big-endian integers, strings as a 2-byte
	/// length followed by UTF-8.
	/// </summary>
	internal static class Ocp1Encoding
	{
		public static void Write(List<byte> data, ushort value)
		{
			data.Add((byte)(value >> 8));
			data.Add((byte)value);
		}

		public static void Write(List<byte> data, uint value)
		{
			data.Add((byte)(value >> 24));
			data.Add((byte)(value >> 16));
			data.Add((byte)(value >> 8));
			data.Add((byte)value);
		}

		public static void Write(List<byte> data, string value)
		{
			byte[] text = Encoding.UTF8.GetBytes(value ?? string.Empty);
			Write(data, (ushort)text.Length);
			data.AddRange(text);
		}

		public static void Write(List<byte> data, ulong value)
		{
			Write(data, (uint)(value >> 32));
			Write(data, (uint)value);
		}

		public static ulong ReadUint64(byte[] data, ref int offset)
		{
			ulong high = ReadUint32(data, ref offset);
			return (high << 32) | ReadUint32(data, ref offset);
		}

		public static uint ReadUint32(byte[] data, ref int offset)
		{
			uint value = ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
			offset += 4;
			return value;
		}

		public static string ReadString(byte[] data, ref int offset)
		{
			int length = (data[offset] << 8) | data[offset + 1];
			string value = Encoding.UTF8.GetString(data, offset + 2, length);
			offset += 2 + length;
			return value;
		}
	}
}
