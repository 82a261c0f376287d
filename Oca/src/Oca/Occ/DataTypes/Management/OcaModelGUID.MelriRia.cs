namespace Oca.Occ.DataTypes.Management
{
    public sealed unsafe partial class OcaModelGUID
    {
        /// <summary>
        /// A model GUID from its 64-bit form: a reserved byte, the 3-byte manufacturer code and the 4-byte model code.
        /// </summary>
        public OcaModelGUID(OcaUint64 modelGuid)
        {
            ulong value = (ulong)modelGuid;
            m_native = null;
            CreateNative(new OcaBlobFixedLen(3, new byte[] { (byte)(value >> 48), (byte)(value >> 40), (byte)(value >> 32) }),
                         new OcaBlobFixedLen(4, new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }));
        }
    }
}
