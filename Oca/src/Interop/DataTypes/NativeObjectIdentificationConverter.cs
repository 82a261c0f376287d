/*
 * Copies a native object-identification list into a read-only managed collection, reading a start
 * address at byte offset 4 and an end address at offset 8 and stepping through 40-byte records.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Oca.Occ.DataTypes
{
    using Oca.Occ.DataTypes.BlockMatrix;

    internal static class NativeObjectIdentificationConverter
    {
        public unsafe static ReadOnlyCollection<OcaProtoObjectIdentification> ConvertNativeToManaged(global::OcaNative.NativeObjectIdentificationList* native)
        {
            ushort index;
            List<OcaProtoObjectIdentification> identifications = new List<OcaProtoObjectIdentification>();
            // The count is the byte span divided by 40 and cut to ushort: start 1000 and end 1120
            // give 3 records, and equal addresses give an empty collection.
            for (index = 0; index < (ushort)(((*((int*)((byte*)native + 4 + (sizeof(int))))) - (*((int*)((byte*)native + 4)))) / 40); index++)
            {
                global::OcaNative.OcaProtoObjectIdentification* identification = (global::OcaNative.OcaProtoObjectIdentification*)(index * 40 + (*((int*)((byte*)native + 4))));

                identifications.Add(*identification);
            }
            return new ReadOnlyCollection<OcaProtoObjectIdentification>(identifications);
        }
    }
}
