/*
 * Copies ushort values from unmanaged memory into a new managed OcaUint16 array. Each element is
 * read at source plus i * 2 bytes for every index below length.
 */
namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeUInt16ArrayCopier
    {
        public static unsafe Oca.Occ.DataTypes.OcaUint16[] Copy(ushort* source, Oca.Occ.DataTypes.OcaUint32 length)
        {
            uint i = 0;
            Oca.Occ.DataTypes.OcaUint16[] dest = null;
            // A null source leaves dest null, so a null source with a zero length returns null
            // rather than an empty array.
            if ((0 != ((int)(source))))
            {
                dest = new Oca.Occ.DataTypes.OcaUint16[((int)((uint)(length)))];
            }
            if ((0 < ((uint)(length))))
            {
                do
                {
                    // The byte offset doubles the index, so element 3 is read at byte 6.
                    Oca.Occ.DataTypes.OcaUint16 arrayValue = (Oca.Occ.DataTypes.OcaUint16)(*((ushort*)(((byte*)(source)) 
                                    + (i * 2))));
                    dest[((int)(i))] = arrayValue;
                    i++;
                }
                while ((i < ((uint)(length))));
            }
            return dest;
        }
    }
}
