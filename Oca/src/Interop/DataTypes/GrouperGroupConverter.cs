/*
 * Reads a native vector of grouper group records, bounded by begin and end pointers, into a
 * managed read-only list, turning each 44-byte native record into the managed type through an
 * explicit cast.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    internal static unsafe class GrouperGroupConverter
    {
        public static ReadOnlyCollection<Oca.Occ.DataTypes.Agent.OcaGrouperGroup> ConvertNativeToManaged(global::OcaNative.NativeGrouperGroupVector* native)
        {
            ushort i;
            var n = new List<Oca.Occ.DataTypes.Agent.OcaGrouperGroup>();
            // The count is the byte span divided by the 44-byte stride, then cast to ushort; a
            // 132-byte span gives 3 records, and equal pointers give an empty list.
            for (i = 0; i < (ushort)(((byte*)native->Grou_Colle_Ii32_array_end - (byte*)native->Grou_Colle_Ii32_array_beg)/44); i++ )
            {
                global::OcaNative.OcaGrouperGroup* v = (global::OcaNative.OcaGrouperGroup*)((byte*)native->Grou_Colle_Ii32_array_beg + i*44);
                n.Add((Oca.Occ.DataTypes.Agent.OcaGrouperGroup)(v));
            }

            return new ReadOnlyCollection<Oca.Occ.DataTypes.Agent.OcaGrouperGroup>(n);
        }
    }
}
