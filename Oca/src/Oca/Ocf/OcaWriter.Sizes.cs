using System;
using System.Text;
using Oca.Occ.DataTypes;

namespace Oca.Ocf
{
    public sealed unsafe partial class OcaWriter
    {
        #region sizes

        // Sizes of the values as OCP.1 writes them: fixed-size numbers big-endian, a string as its
        // 16-bit byte count and its UTF-8 bytes, a byte array as its bytes alone.

        public int GetSize(OcaUint8 value) { return 1; }

        public int GetSize(OcaBoolean value) { return 1; }

        public int GetSize(OcaUint16 value) { return 2; }

        public int GetSize(OcaInt16 value) { return 2; }

        public int GetSize(OcaUint32 value) { return 4; }

        public int GetSize(OcaInt32 value) { return 4; }

        public int GetSize(OcaFloat32 value) { return 4; }

        public int GetSize(OcaUint64 value) { return 8; }

        public int GetSize(OcaInt64 value) { return 8; }

        public int GetSize(OcaFloat64 value) { return 8; }

        public int GetSize(OcaUint8[] value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
            return value.Length;
        }

        public int GetSize(OcaString value)
        {
            if (null == (object)value)
            {
                throw new ArgumentNullException("value");
            }
            return 2 + Encoding.UTF8.GetByteCount(value.Value);
        }

        #endregion

        #region byte array and string write

        /// <summary>
        /// Copies the bytes as they are; a length, where one is wanted, is written before them.
        /// </summary>
        public void Write(OcaUint8[] value, OcaUint8[] destination, ref int position)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
            Array.Copy(value, 0, destination, position, value.Length);
            position += value.Length;
        }

        public void Write(OcaString value, OcaUint8[] destination, ref int position)
        {
            if (null == (object)value)
            {
                throw new ArgumentNullException("value");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value.Value);
            Write((OcaUint16)(ushort)bytes.Length, destination, ref position);
            Write(Array.ConvertAll(bytes, b => (OcaUint8)b), destination, ref position);
        }

        #endregion
    }
}
