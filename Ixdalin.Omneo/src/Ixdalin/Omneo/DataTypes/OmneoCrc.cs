using Oca.Occ.DataTypes;

namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// A CRC-32 of a firmware image as the devices verify it: 4 bytes, big-endian, passed where
    /// an OcaBlob is expected.
    /// </summary>
    public sealed class OmneoCrc
    {
        private readonly uint m_crc;

        public OmneoCrc(uint crc)
        {
            m_crc = crc;
        }

        public OmneoCrc(OcaUint32 crc)
            : this((uint)crc)
        {
        }

        public static implicit operator OcaBlob(OmneoCrc crc)
        {
            return new OcaBlob(new byte[] { (byte)(crc.m_crc >> 24), (byte)(crc.m_crc >> 16), (byte)(crc.m_crc >> 8), (byte)crc.m_crc });
        }
    }
}
