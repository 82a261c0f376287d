/*
 * Writes typed OCA values into a caller-supplied byte array through a native writer held as a raw
 * pointer. Each Write overload passes the writer pointer, the value, the destination array and the
 * caller's position by reference to the matching NativeMethods function. Unlike the read side,
 * Write returns nothing, so nothing here reports success or failure to the caller.
 */
using Oca.Occ.DataTypes;

namespace Oca.Ocf
{
    public sealed unsafe partial class OcaWriter
    {
        #region generic write

        /// <summary>
        /// The position is passed by reference, so a sequence of writes can reuse one position
        /// variable and pick up any change the native function makes to it.
        /// </summary>
        public void Write(OcaFloat64 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteFloat64(m_writer, value, destination, ref position);
        }

        public void Write(OcaFloat32 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteFloat32(m_writer, value, destination, ref position);
        }

        public void Write(OcaUint64 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteUint64(m_writer, value, destination, ref position);
        }

        public void Write(OcaUint32 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteUint32(m_writer, value, destination, ref position);
        }

        public void Write(OcaUint16 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteUint16(m_writer, value, destination, ref position);
        }

        public void Write(OcaUint8 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteUint8(m_writer, value, destination, ref position);
        }

        public void Write(OcaInt64 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteInt64(m_writer, value, destination, ref position);
        }

        public void Write(OcaInt32 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteInt32(m_writer, value, destination, ref position);
        }

        public void Write(OcaInt16 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteInt16(m_writer, value, destination, ref position);
        }

        public void Write(OcaInt8 value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteInt8(m_writer, value, destination, ref position);
        }

        public void Write(OcaBoolean value, OcaUint8[] destination, ref int position)
        {
            global::OcaNative.NativeMethods.WriteBoolean(m_writer, value, destination, ref position);
        }


        #endregion

        /// <summary>
        /// The writer pointer is stored as given, with no null check. The constructor is internal,
        /// so only code in this assembly can wrap a native writer.
        /// </summary>
        internal OcaWriter(global::OcaNative.IOcaWriter* writer) { m_writer = writer; }

        #region fields

        /// <summary>
        /// The constructor always overwrites this; the null initializer only runs before it.
        /// </summary>
        private unsafe global::OcaNative.IOcaWriter* m_writer = null;

        #endregion
    }
}
