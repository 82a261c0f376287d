/*
 * Turns a native stream list, bounded by its First and Last pointers, into a read-only managed
 * collection by walking it in fixed-size records.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.Network.Media;
using NativeStream = global::OcaNative.OcaStream;
namespace Oca.Occ.DataTypes
{
    internal static class StreamConverter
    {
        private const int NativeStreamSize = 108;

        public static unsafe ReadOnlyCollection<OcaStream> ConvertNativeToManaged(global::OcaNative.NativeStreamList* native)
        {
            List<OcaStream> temp = new List<OcaStream>();
            unchecked
            {
                // The count is the byte gap between First and Last divided by the record size, so
                // a 216-byte gap yields two streams.
                for (ushort i = 0; i < (ushort)(((byte*)native->Last - (byte*)native->First) / NativeStreamSize); i++)
                {
                    // Each item starts i × 108 bytes after First.
                    var item = (NativeStream*)(((byte*)native->First) + (i * NativeStreamSize));
                    temp.Add((OcaStream)item);
                }
            }
            return new ReadOnlyCollection<OcaStream>(temp);
        }
    }
}
