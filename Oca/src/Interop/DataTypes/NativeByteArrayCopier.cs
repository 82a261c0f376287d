/*
 * Copies a run of bytes from unmanaged memory into a new managed OcaUint8 array. It works one
 * element at a time, reading the byte at source + i for each index i below length.
 */
namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeByteArrayCopier
    {
        public static unsafe Oca.Occ.DataTypes.OcaUint8[] Copy(byte* source, Oca.Occ.DataTypes.OcaUint32 length)
        {
            uint i = 0;
            Oca.Occ.DataTypes.OcaUint8[] dest = null;
            // A null source leaves dest null, so a null source with a zero length returns null
            // rather than an empty array.
            if ((0 != ((int)(source))))
            {
                dest = new Oca.Occ.DataTypes.OcaUint8[((int)((uint)(length)))];
            }
            if ((0 < ((uint)(length))))
            {
                do
                {
                    Oca.Occ.DataTypes.OcaUint8 arrayValue = (Oca.Occ.DataTypes.OcaUint8)(*((byte*)(((byte*)(source)) 
                                    + i)));
                    dest[((int)(i))] = arrayValue;
                    i++;
                }
                while ((i < ((uint)(length))));
            }
            return dest;
        }
    }
}
