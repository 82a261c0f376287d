using System;
using Oca.Occ.DataTypes;

namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// The role of an ARNI (audio router network interface). Written to configuration files by name.
    /// </summary>
    public enum OmneoArniDeviceType : byte
    {
        Invalid = 0,
        Standard = 1,
        Enterprise = 2,
        EnterpriseMultipleSubnet = 3
    }

    /// <summary>
    /// A redundant pair of unicast devices behind one virtual IP address.
    /// </summary>
    public class OmneoRedundantUnicastDevice : IEquatable<OmneoRedundantUnicastDevice>
    {
        public OmneoRedundantUnicastDevice(OcaString virtualIpAddress, OcaString deviceIpAddress1, OcaString deviceIpAddress2)
        {
            VirtualIpAddress = virtualIpAddress;
            DeviceIpAddress1 = deviceIpAddress1;
            DeviceIpAddress2 = deviceIpAddress2;
        }

        public OcaString VirtualIpAddress { get; }

        public OcaString DeviceIpAddress1 { get; }

        public OcaString DeviceIpAddress2 { get; }

        public bool Equals(OmneoRedundantUnicastDevice other)
        {
            return (null != (object)other) && VirtualIpAddress == other.VirtualIpAddress && DeviceIpAddress1 == other.DeviceIpAddress1 && DeviceIpAddress2 == other.DeviceIpAddress2;
        }

        public override bool Equals(object obj) => Equals(obj as OmneoRedundantUnicastDevice);

        public override int GetHashCode() => Text(VirtualIpAddress).GetHashCode() ^ Text(DeviceIpAddress1).GetHashCode() ^ Text(DeviceIpAddress2).GetHashCode();

        internal static string Text(OcaString value) => (null == (object)value) ? string.Empty : value.Value;
    }

    /// <summary>
    /// A DNS subdomain served behind an ARNI, by the IP address it is reached at.
    /// </summary>
    public class OmneoDnsSubdomain : IEquatable<OmneoDnsSubdomain>
    {
        public OmneoDnsSubdomain(OcaString ipAddress, OcaString subdomain)
        {
            IpAddress = ipAddress;
            Subdomain = subdomain;
        }

        public OcaString IpAddress { get; }

        public OcaString Subdomain { get; }

        public bool Equals(OmneoDnsSubdomain other) => (null != (object)other) && IpAddress == other.IpAddress && Subdomain == other.Subdomain;

        public override bool Equals(object obj) => Equals(obj as OmneoDnsSubdomain);

        public override int GetHashCode() => OmneoRedundantUnicastDevice.Text(IpAddress).GetHashCode() ^ OmneoRedundantUnicastDevice.Text(Subdomain).GetHashCode();
    }
}

namespace Ixdalin.Omneo
{
    using Oca.Occ.DataTypes.Framework;

    /// <summary>
    /// Constants of the OMNEO ARNI agent: its class, the ports an ARNI listens on for OCP.1, and the
    /// DNS-SD names of the ARNI-E domains.
    /// </summary>
    public static class OmneoArniAgent
    {
        public static OcaClassID ClassID => new OcaClassID(1, 2, 0xA003);

        public static readonly OcaUint16 ArniDeviceSecureListenPort = 65101;

        public static readonly OcaUint16 ArniDeviceInsecureListenPort = 65100;

        public static readonly string DomainPostfix = "ixdalin.omneo";

        public static readonly string OmneoDomainServiceType = "_omneodomain._udp.";

        public static readonly string ArniERegistrationDomain = "parent." + DomainPostfix;
    }
}
