/*
 * Copies a native port list into a read-only managed collection, using the same start and end
 * address layout with 52-byte records.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Oca.Occ.DataTypes
{
    using Oca.Occ.DataTypes.BlockMatrix;

    internal static class NativePortConverter
    {
        public unsafe static ReadOnlyCollection<OcaProtoPort> ConvertNativeToManaged(global::OcaNative.NativePortList* native)
        {
            ushort index;
            List<OcaProtoPort> ports = new List<OcaProtoPort>();
            for (index = 0; index < (ushort)(((*((int*)((byte*)native + 4 + (sizeof(int))))) - (*((int*)((byte*)native + 4)))) / 52); index++)
            {
                // Record i lies at start + i*52, so i = 2 with start 1000 reads from 1104. Each
                // record is dereferenced and converted to the managed port type.
                global::OcaNative.OcaProtoPort* port = (global::OcaNative.OcaProtoPort*)(index * 52 + (*((int*)((byte*)native + 4))));

                ports.Add(*port);
            }
            return new ReadOnlyCollection<OcaProtoPort>(ports);
        }
    }
}
