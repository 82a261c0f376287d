namespace Oca.Occ.DataTypes
{
    public sealed partial class OcaBitstring
    {
        private unsafe void CreateNative(OcaUint16 nrBits, OcaUint8[] bitstring)
        {
            CreateNative(nrBits, System.Array.ConvertAll(bitstring, value => (byte)value));
        }

        /// <summary>
        /// The native bitstring holds the bit count at offset 4 and the bytes it points to at
        /// offset 8.
        /// </summary>
        private unsafe void CreateNative(OcaUint16 nrBits, byte[] bitstring)
        {
            this.m_native = global::OcaNative.ManagedAdditionsNative.OcaBitstring_Create((ushort)nrBits, bitstring);
        }
    }
}
