using System;
using System.IO;
using System.Text;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// Writes values into a given byte array in network byte order (big endian). A string is
    /// written as a 16-bit length followed by its UTF-8 bytes.
    /// </summary>
    public class NetworkBinaryWriter : BinaryWriter
    {
        /// <summary>
        /// Writes from the start of buffer; writing past its end throws NotSupportedException.
        /// </summary>
        public NetworkBinaryWriter(byte[] buffer)
            : base(new MemoryStream(buffer))
        {
        }

        public override void Write(short value)
        {
            this.Write((ushort)value);
        }

        public override void Write(ushort value)
        {
            base.Write((byte)(value >> 8));
            base.Write((byte)value);
        }

        public override void Write(int value)
        {
            this.Write((uint)value);
        }

        public override void Write(uint value)
        {
            this.Write((ushort)(value >> 16));
            this.Write((ushort)value);
        }

        public override void Write(long value)
        {
            this.Write((ulong)value);
        }

        public override void Write(ulong value)
        {
            this.Write((uint)(value >> 32));
            this.Write((uint)value);
        }

        public override void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            this.Write((ushort)bytes.Length);
            base.Write(bytes, 0, bytes.Length);
        }
    }
}
