/*
 * Converts a native block-member list into a read-only managed collection by dividing the span
 * between its start and end addresses by the element size, then converting each element in turn.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    using Oca.Occ.DataTypes.BlockMatrix;

    internal static class BlockMemberMarshaller
    {
        private const int NativeElementSize = 56;

        public static unsafe ReadOnlyCollection<OcaBlockMember> ConvertNativeToManaged(global::OcaNative.NativeBlockMemberList* native)
        {
            List<OcaBlockMember> list = new List<OcaBlockMember>();
            int begin = *(int*)((byte*)native + 4);
            int end = *(int*)((byte*)native + 8);
            // A 112-byte span gives 112 / 56 = 2 elements, and equal addresses give an empty
            // collection.
            ushort count = (ushort)((end - begin) / NativeElementSize);
            for (ushort index = 0; index < count; index++)
                list.Add((OcaBlockMember)(global::OcaNative.OcaBlockMember*)(begin + index * NativeElementSize));
            return new ReadOnlyCollection<OcaBlockMember>((IList<OcaBlockMember>) list);
        }
    }
}
