/*
 * Converts a native object-identification list into a read-only managed collection by walking the
 * elements between the start and end addresses stored in the list header.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    using Oca.Occ.DataTypes.Framework;

    internal static class ObjectIdentificationMarshaller
    {
        private const int NativeElementSize = 48;

        public static unsafe ReadOnlyCollection<OcaObjectIdentification> ConvertNativeToManaged(
          global::OcaNative.NativeObjectIdentificationList2* native)
        {
            List<OcaObjectIdentification> list = new List<OcaObjectIdentification>();
            // The start and end are read as 32-bit values at byte offsets 4 and 8 and used
            // directly as element addresses.
            int begin = *(int*)((byte*)native + 4);
            int end = *(int*)((byte*)native + 8);
            // A 96-byte span gives 96 / 48 = 2 elements, and the quotient is cut to 16 bits by the
            // ushort cast.
            ushort count = (ushort)((end - begin) / NativeElementSize);
            for (ushort index = 0;
                index < count;
                ++index)
                list.Add((OcaObjectIdentification)(global::OcaNative.OcaObjectIdentification*)(begin + index * NativeElementSize));
            return new ReadOnlyCollection<OcaObjectIdentification>((IList<OcaObjectIdentification>) list);
        }
    }
}
