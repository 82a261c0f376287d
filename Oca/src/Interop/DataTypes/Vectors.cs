using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Oca.Occ.DataTypes
{
    #region NativeBoolListConverter implementation
    /// <summary>
    /// Converts native lists of boolean values into .NET ReadOnlyCollections of OcaBoolean values.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Not a public interface")]
    static class NativeBoolListConverter
    {
        #region Static members
        /// <summary>
        /// Converts an OCA vector-oriented type into a .NET read-only collection.
        /// </summary>
        /// <param name="native">The native pointer being converted.</param>
        /// <returns>The converted collection.</returns>
        public static unsafe ReadOnlyCollection<OcaBoolean> ConvertNativeToManaged(global::OcaNative.NativeBoolList* native)
        {
            // An empty native list yields an empty collection; the size is fetched from native
            // code on every pass through the loop.
            List<OcaBoolean> l_collection = new List<OcaBoolean>();
            for (ushort index = 0; index < global::OcaNative.NativeMethods.ocabooleanvector_size(native); ++index)
            {
                OcaBoolean l_value = (OcaBoolean)global::OcaNative.NativeMethods.ocabooleanvector_get(native, index);
                l_collection.Add(l_value);
            }
            return new ReadOnlyCollection<OcaBoolean>(l_collection);
        }
        #endregion
    }
    #endregion

    #region NativeStringListConverter implementation
    /// <summary>
    /// Converts native lists of strings into .NET ReadOnlyCollections of OcaString values.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Not a public interface")]
    static class NativeStringListConverter
    {
        #region Static members
        /// <summary>
        /// Converts an OCA vector-oriented type into a .NET read-only collection.
        /// </summary>
        /// <param name="native">The native pointer being converted.</param>
        /// <returns>The converted collection.</returns>
        public static unsafe ReadOnlyCollection<OcaString> ConvertNativeToManaged(global::OcaNative.NativeStringList* native)
        {
            List<OcaString> l_collection = new List<OcaString>();
            // The begin and end element addresses are read as 4-byte ints at offsets 4 and 8,
            // which assumes 32-bit pointers.
            int l_begin = *(int*)(((byte*)native) + 4);
            int l_end = *(int*)(((byte*)native) + 8);
            // Each element takes 32 bytes, so a span of 96 bytes from begin to end gives 96 >> 5 =
            // 3 items, and equal pointers give 0.
            ushort l_count = (ushort)((l_end - l_begin) >> 5);
            for (ushort index = 0; index < l_count; ++index)
            {
                // Element i starts at begin + i × 32, so the third item (i = 2) lies 64 bytes past
                // begin.
                OcaString l_value = (OcaString)(global::OcaNative.OcaString*)(l_begin + (index * 32));
                l_collection.Add(l_value);
            }
            return new ReadOnlyCollection<OcaString>(l_collection);
        }
        #endregion
    }
    #endregion
}
