namespace Interop.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeUInt16ArrayCopier
    {
        /// <summary>
        /// Copies length 16-bit words from native memory; element i is read at byte offset i * 2.
        /// </summary>
        public static unsafe Interop.DataTypes.OcaUint16[] Copy(ushort* source, Interop.DataTypes.OcaUint32 length)
        {
            uint i = 0;
            Interop.DataTypes.OcaUint16[] dest = null;
            // The pointer is cast to int here, so this check assumes a 32-bit process.
            if ((0 != ((int)(source))))
            {
                dest = new Interop.DataTypes.OcaUint16[((int)((uint)(length)))];
            }
            if ((0 < ((uint)(length))))
            {
                do
                {
                    Interop.DataTypes.OcaUint16 arrayValue = (Interop.DataTypes.OcaUint16)(*((ushort*)(((byte*)(source)) 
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
