/*
 * Reads typed OCA values from a byte buffer by passing every call to a native reader held as a raw
 * pointer. Each Read overload passes four things to the matching NativeMethods function: the
 * reader pointer, the source array, the caller's position by reference, and the out value. It then
 * returns that function's boolean result. Because position is passed by reference, successive
 * calls can share one position variable and see any change the native function makes to it.
 */
using Oca.Occ.DataTypes;

namespace Oca.Ocf
{
    /// <summary>
    /// This class is not partial, so it is complete as shown: it stores the native pointer but
    /// never releases it, leaving the reader's lifetime to whoever created it.
    /// </summary>
    public sealed unsafe class OcaReader
    {
        #region generic read

        /// <summary>
        /// The boolean is marshalled as a single byte. The caller should check it before using
        /// value, since value is only whatever the native call wrote.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaFloat64 value)
        {
            return global::OcaNative.NativeMethods.ReadFloat64(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaFloat32 value)
        {
            return global::OcaNative.NativeMethods.ReadFloat32(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaUint64 value)
        {
            return global::OcaNative.NativeMethods.ReadUint64(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaUint32 value)
        {
            return global::OcaNative.NativeMethods.ReadUint32(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaUint16 value)
        {
            return global::OcaNative.NativeMethods.ReadUint16(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaUint8 value)
        {
            return global::OcaNative.NativeMethods.ReadUint8(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaInt64 value)
        {
            return global::OcaNative.NativeMethods.ReadInt64(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaInt32 value)
        {
            return global::OcaNative.NativeMethods.ReadInt32(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaInt16 value)
        {
            return global::OcaNative.NativeMethods.ReadInt16(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaInt8 value)
        {
            return global::OcaNative.NativeMethods.ReadInt8(m_reader, source, ref position, out value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Read(OcaUint8[] source, ref int position, out OcaBoolean value)
        {
            // Booleans go through their own native function rather than being read as an OcaUint8.
            return global::OcaNative.NativeMethods.ReadBoolean(m_reader, source, ref position, out value);
        }

        #endregion

        #region constructors

        /// <summary>
        /// Internal, so only code in this assembly that already has a native reader can build one.
        /// The pointer is stored as given with no null check, and every Read uses it.
        /// </summary>
        internal OcaReader(global::OcaNative.IOcaReader* reader) { m_reader = reader; }

        #endregion

        #region fields

        /// <summary>
        /// The null initializer runs before the constructor body, which always overwrites it.
        /// </summary>
        private unsafe global::OcaNative.IOcaReader* m_reader = null;

        #endregion 
    }
}
