// Stand-in for the native OCP.1 primitive reader and writer behind Oca.Ocf.OcaReader
// and OcaWriter: values are written to and read from a byte buffer in network order (big-endian, as OCP.1 encodes
// them), at a position that moves past each value. The wrappers pass their managed OCA value types (OcaUint16 ...),
// so these functions take them as type parameters and convert through the types' own conversion operators.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace OcaNative
{
    public static unsafe partial class NativeMethods
    {
        private static readonly Dictionary<KeyValuePair<Type, Type>, MethodInfo> s_conversions = new Dictionary<KeyValuePair<Type, Type>, MethodInfo>();

        /// <summary>Converts through the implicit or explicit operator one of the two types declares.</summary>
        private static TTo Convert<TTo>(object value)
        {
            if (value is TTo)
            {
                return (TTo)value;
            }
            Type from = value.GetType();
            KeyValuePair<Type, Type> key = new KeyValuePair<Type, Type>(from, typeof(TTo));
            MethodInfo conversion;
            lock (s_conversions)
            {
                if (!s_conversions.TryGetValue(key, out conversion))
                {
                    conversion = from.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(typeof(TTo).GetMethods(BindingFlags.Public | BindingFlags.Static))
                        .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == typeof(TTo)
                            && 1 == m.GetParameters().Length && m.GetParameters()[0].ParameterType == from);
                    s_conversions[key] = conversion;
                }
            }
            if (null == conversion)
            {
                throw new InvalidCastException(from + " -> " + typeof(TTo));
            }
            return (TTo)conversion.Invoke(null, new[] { value });
        }

        private static bool Read<TByte, TValue, TRaw>(TByte[] source, ref int position, int size, Func<ulong, TRaw> make, out TValue value)
        {
            value = default(TValue);
            if (null == source || position < 0 || position + size > source.Length)
            {
                return false;
            }
            ulong raw = 0;
            for (int i = 0; i < size; i++)
            {
                raw = (raw << 8) | Convert<byte>(source[position + i]);
            }
            position += size;
            value = Convert<TValue>(make(raw));
            return true;
        }

        private static void Write<TByte>(ulong raw, int size, TByte[] destination, ref int position)
        {
            if (null == destination || position < 0 || position + size > destination.Length)
            {
                throw new ArgumentOutOfRangeException("position");
            }
            for (int i = size - 1; i >= 0; i--)
            {
                destination[position + i] = Convert<TByte>((byte)raw);
                raw >>= 8;
            }
            position += size;
        }

        public static bool ReadBoolean<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 1, r => 0 != r, out value);

        public static bool ReadUint8<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 1, r => (byte)r, out value);

        public static bool ReadUint16<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 2, r => (ushort)r, out value);

        public static bool ReadUint32<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 4, r => (uint)r, out value);

        public static bool ReadUint64<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 8, r => r, out value);

        public static bool ReadInt8<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 1, r => (sbyte)r, out value);

        public static bool ReadInt16<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 2, r => (short)r, out value);

        public static bool ReadInt32<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 4, r => (int)r, out value);

        public static bool ReadInt64<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 8, r => (long)r, out value);

        public static bool ReadFloat32<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 4, r => BitConverter.ToSingle(BitConverter.GetBytes((uint)r), 0), out value);

        public static bool ReadFloat64<TByte, TValue>(IOcaReader* reader, TByte[] source, ref int position, out TValue value) => Read(source, ref position, 8, r => BitConverter.Int64BitsToDouble((long)r), out value);

        public static void WriteBoolean<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(Convert<bool>(value) ? 1UL : 0UL, 1, destination, ref position);

        public static void WriteUint8<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(Convert<byte>(value), 1, destination, ref position);

        public static void WriteUint16<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(Convert<ushort>(value), 2, destination, ref position);

        public static void WriteUint32<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(Convert<uint>(value), 4, destination, ref position);

        public static void WriteUint64<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(Convert<ulong>(value), 8, destination, ref position);

        public static void WriteInt8<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write((byte)Convert<sbyte>(value), 1, destination, ref position);

        public static void WriteInt16<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write((ushort)Convert<short>(value), 2, destination, ref position);

        public static void WriteInt32<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write((uint)Convert<int>(value), 4, destination, ref position);

        public static void WriteInt64<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write((ulong)Convert<long>(value), 8, destination, ref position);

        public static void WriteFloat32<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write(BitConverter.ToUInt32(BitConverter.GetBytes(Convert<float>(value)), 0), 4, destination, ref position);

        public static void WriteFloat64<TValue, TByte>(IOcaWriter* writer, TValue value, TByte[] destination, ref int position) => Write((ulong)BitConverter.DoubleToInt64Bits(Convert<double>(value)), 8, destination, ref position);
    }
}
