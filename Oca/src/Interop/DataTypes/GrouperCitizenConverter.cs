/*
 * Reads a native vector of grouper citizen records, bounded by begin and end pointers, into a
 * managed read-only list, turning each 36-byte native record into the managed type through an
 * explicit cast.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    internal static unsafe class GrouperCitizenConverter
    {
        public static ReadOnlyCollection<Oca.Occ.DataTypes.Agent.OcaGrouperCitizen> ConvertNativeToManaged(global::OcaNative.NativeGrouperCitizenVector* native)
        {
            ushort i;
            var n = new List<Oca.Occ.DataTypes.Agent.OcaGrouperCitizen>();
            // The count is the byte span divided by the 36-byte stride, then cast to ushort; a
            // 108-byte span gives 3 records, and equal pointers give an empty list.
            for (i = 0; i < (ushort)(((byte*)native->Grou_Citiz_Ii32_array_end - (byte*)native->Grou_Citiz_Ii32_array_beg)/36); i++) 
            {
                global::OcaNative.OcaGrouperCitizen* v = (global::OcaNative.OcaGrouperCitizen*)((byte*)native->Grou_Citiz_Ii32_array_beg + i*36);
                n.Add((Oca.Occ.DataTypes.Agent.OcaGrouperCitizen)(v));
            }

            return new ReadOnlyCollection<Oca.Occ.DataTypes.Agent.OcaGrouperCitizen>(n);
        }
    }
}
