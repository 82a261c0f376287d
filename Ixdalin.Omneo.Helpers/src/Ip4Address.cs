using System;
using System.Globalization;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// An IPv4 address held as four octets, with the comparisons and mask arithmetic the
    /// configuration forms use. A new instance is 0.0.0.0.
    /// </summary>
    public class Ip4Address
    {
        /// <summary>
        /// The octets, most significant first.
        /// </summary>
        private byte[] m_octets = new byte[4];

        /// <summary>
        /// Initializes a new instance of the <see cref="Ip4Address"/> class as 0.0.0.0.
        /// </summary>
        public Ip4Address()
        {
        }

        /// <summary>
        /// Initializes a new instance from the address as a 32-bit number (host order).
        /// </summary>
        private Ip4Address(uint value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets one octet; index 0 is the leftmost.
        /// </summary>
        public byte this[int index]
        {
            get { return m_octets[index]; }
            set { m_octets[index] = value; }
        }

        /// <summary>
        /// The address as a 32-bit number, first octet in the high byte.
        /// </summary>
        private uint Value
        {
            get { return ((uint)m_octets[0] << 24) | ((uint)m_octets[1] << 16) | ((uint)m_octets[2] << 8) | m_octets[3]; }
            set
            {
                m_octets[0] = (byte)(value >> 24);
                m_octets[1] = (byte)(value >> 16);
                m_octets[2] = (byte)(value >> 8);
                m_octets[3] = (byte)value;
            }
        }

        /// <summary>
        /// Parses dotted decimal text of exactly four octets 0-255.
        /// </summary>
        /// <exception cref="FormatException">The text is not such an address.</exception>
        public static Ip4Address Parse(string address)
        {
            Ip4Address result;
            if (!TryParse(address, out result))
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid IPv4 address", address));
            }
            return result;
        }

        /// <summary>
        /// Parses dotted decimal text of exactly four octets 0-255; surrounding blanks are allowed.
        /// </summary>
        /// <returns>False (and a null address) when the text is not such an address.</returns>
        public static bool TryParse(string address, out Ip4Address ipAddress)
        {
            ipAddress = null;
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            string[] parts = address.Trim().Split('.');
            if (parts.Length != 4)
            {
                return false;
            }

            Ip4Address parsed = new Ip4Address();
            for (int i = 0; i < 4; i++)
            {
                byte octet;
                if (parts[i].Length == 0 || parts[i].Length > 3 ||
                    !byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out octet))
                {
                    return false;
                }
                parsed[i] = octet;
            }

            ipAddress = parsed;
            return true;
        }

        /// <summary>
        /// True for null, empty text or 0.0.0.0.
        /// </summary>
        public static bool IsEmpty(string address)
        {
            Ip4Address parsed;
            return string.IsNullOrEmpty(address) || (TryParse(address, out parsed) && parsed.Value == 0);
        }

        /// <summary>
        /// A DHCP range is usable when it runs upwards and neither end is a network (x.x.x.0) or
        /// broadcast (x.x.x.255) address.
        /// </summary>
        public static bool IsValidDHCPRange(Ip4Address startAddress, Ip4Address endAddress)
        {
            return startAddress <= endAddress &&
                   startAddress[3] != 0 && startAddress[3] != 255 &&
                   endAddress[3] != 0 && endAddress[3] != 255;
        }

        /// <summary>
        /// True for 127.0.0.0/8.
        /// </summary>
        public bool IsLoopBackAddress()
        {
            return m_octets[0] == 127;
        }

        /// <summary>
        /// True for 224.0.0.0/4.
        /// </summary>
        public bool IsMultiCastAddress()
        {
            return (m_octets[0] & 0xF0) == 224;
        }

        /// <summary>
        /// True for addresses no host may use: 0.0.0.0/8, 240.0.0.0/4 (with 255.255.255.255) and
        /// 169.254.0.0/16 (link local).
        /// </summary>
        public bool IsReservedAddress()
        {
            return m_octets[0] == 0 || m_octets[0] >= 240 || (m_octets[0] == 169 && m_octets[1] == 254);
        }

        /// <summary>
        /// True for a contiguous mask of 1 to 30 leading one bits.
        /// </summary>
        public bool IsValidNetmask()
        {
            uint inverted = ~this.Value;
            return (inverted & (inverted + 1)) == 0 && inverted >= 3 && inverted != uint.MaxValue;
        }

        /// <summary>
        /// True for 255.0.0.0, 255.255.0.0 and 255.255.255.0.
        /// </summary>
        public bool IsValidEightBitAlignedNetmask()
        {
            uint value = this.Value;
            return value == 0xFF000000 || value == 0xFFFF0000 || value == 0xFFFFFF00;
        }

        public static Ip4Address operator &(Ip4Address left, Ip4Address right)
        {
            return new Ip4Address(left.Value & right.Value);
        }

        public static Ip4Address operator |(Ip4Address left, Ip4Address right)
        {
            return new Ip4Address(left.Value | right.Value);
        }

        public static Ip4Address operator ~(Ip4Address address)
        {
            return new Ip4Address(~address.Value);
        }

        /// <summary>
        /// The next address (255.255.255.255 wraps to 0.0.0.0).
        /// </summary>
        public static Ip4Address operator ++(Ip4Address address)
        {
            return new Ip4Address(address.Value + 1);
        }

        public static bool operator <(Ip4Address left, Ip4Address right)
        {
            return left.Value < right.Value;
        }

        public static bool operator >(Ip4Address left, Ip4Address right)
        {
            return left.Value > right.Value;
        }

        public static bool operator <=(Ip4Address left, Ip4Address right)
        {
            return left.Value <= right.Value;
        }

        public static bool operator >=(Ip4Address left, Ip4Address right)
        {
            return left.Value >= right.Value;
        }

        /// <summary>
        /// Equal when the other object is an Ip4Address with the same octets.
        /// </summary>
        public override bool Equals(object obj)
        {
            Ip4Address other = obj as Ip4Address;
            return other != null && other.Value == this.Value;
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// Dotted decimal text, such as 192.168.0.1.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", m_octets[0], m_octets[1], m_octets[2], m_octets[3]);
        }
    }
}
