/*
 * Turns native lists, maps and a matrix, reached through raw pointers, into .NET collections, and
 * writes one kind of port map back to native form. Each list converter gives
 * NativeCollections.List a lambda that reads the element at an index with the native getter for
 * its width and casts it to the managed type. Each map converter gives NativeCollections.Map one
 * lambda for the numeric key and one for the pointer-sized value. Port IDs travel in map values
 * packed as mode and index; PortID and ConvertManagedToNative are the two directions of that
 * packing. The converters only call native count and getter functions, except
 * ConvertManagedToNative, which rewrites its map.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    // Converters from the native lists and maps to .NET collections. A native list holds a count
    // and its elements; a native map holds a count and (key, value) entries; both are read through
    // the native accessors.

    static class NativeCollections
    {
        /// <summary>
        /// Reads the element at index from the list at list; List calls it once for each index from
        /// 0 up to the native count.
        /// </summary>
        public unsafe delegate T ListItem<T>(void* list, uint index);

        /// <summary>
        /// Converts one map value, which arrives as a raw pointer-sized word; depending on the
        /// converter below it is a real pointer or a packed number.
        /// </summary>
        public unsafe delegate V MapValue<V>(void* value);

        /// <summary>
        /// The elements of a native list, each read by item.
        /// </summary>
        public static unsafe ReadOnlyCollection<T> List<T>(void* native, ListItem<T> item)
        {
            List<T> l_collection = new List<T>();
            // The count is read once, before the loop, so exactly that many elements are read. A
            // count of zero gives an empty read-only collection.
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add(item(native, index));
            }
            // The wrapper sits over the list built here, so callers cannot add or remove elements.
            return new ReadOnlyCollection<T>(l_collection);
        }

        /// <summary>
        /// The entries of a native map, each native key and value converted by key and value.
        /// </summary>
        public static unsafe IDictionary<K, V> Map<K, V>(void* native, System.Func<uint, K> key, MapValue<V> value)
        {
            Dictionary<K, V> l_map = new Dictionary<K, V>();
            // A count of zero gives an empty dictionary.
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                // Entries are stored through the indexer, so if two native keys convert to the
                // same managed key, the later entry replaces the earlier one without an exception.
                l_map[key(global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index))] = value(global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index));
            }
            return l_map;
        }
    }

    static class ONoListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> ConvertNativeToManaged(global::OcaNative.NativeONoList* native)
        {
            // Object numbers are read as 32-bit unsigned elements and cast.
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.ManagedAdditionsNative.NativeList_GetUInt32(list, index));
        }
    }

    static class Float32ListConverter
    {
        public static unsafe ReadOnlyCollection<OcaFloat32> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            // Elements are read with the single-precision getter. The dB, threshold and frequency
            // converters below use the same getter and differ only in the type they cast to.
            return NativeCollections.List(native, (list, index) => (OcaFloat32)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(list, index));
        }
    }

    static class ThresholdListMarshaller
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBz> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Worker.OcaDBz)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(list, index));
        }
    }

    static class DBrListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBr> ConvertNativeToManaged(global::OcaNative.NativeDBrList* native)
        {
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Worker.OcaDBr)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(list, index));
        }
    }

    static class OcaList_OcaFrequency
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaFrequency> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Worker.OcaFrequency)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(list, index));
        }
    }

    static class NativeFloat64ListConverter
    {
        public static unsafe ReadOnlyCollection<OcaFloat64> ConvertNativeToManaged(global::OcaNative.NativeFloat64List* native)
        {
            return NativeCollections.List(native, (list, index) => (OcaFloat64)global::OcaNative.ManagedAdditionsNative.NativeList_GetDouble(list, index));
        }
    }

    static class NativeEncodingListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> ConvertNativeToManaged(global::OcaNative.NativeEncodingList* native)
        {
            // Encodings are stored one byte per element and read with the byte getter; media clock
            // types are read the same way.
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Network.Media.OcaEncoding)global::OcaNative.ManagedAdditionsNative.NativeList_GetByte(list, index));
        }
    }

    static class MediaClockTypeListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> ConvertNativeToManaged(global::OcaNative.NativeMediaClockTypeList* native)
        {
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Sampling.OcaMediaClockType)global::OcaNative.ManagedAdditionsNative.NativeList_GetByte(list, index));
        }
    }

    static class NativePropertyListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty> ConvertNativeToManaged(global::OcaNative.NativePropertyList* native)
        {
            // Elements are pointers to native property objects, turned into the managed type by
            // the conversion that type defines from the native pointer.
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Framework.OcaProperty)(global::OcaNative.OcaProperty*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(list, index));
        }
    }

    static class OcaPortList
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.BlockMatrix.OcaPort> ConvertNativeToManaged(global::OcaNative.OcaPortList* native)
        {
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.BlockMatrix.OcaPort)(global::OcaNative.OcaPort*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(list, index));
        }
    }

    static class SignalPathMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath> ConvertNativeToManaged(global::OcaNative.NativeSignalPathMap* native)
        {
            // Keys are narrowed from uint to ushort. The value word is a pointer to a native
            // signal path, converted the same way as list items.
            return NativeCollections.Map(native, key => (OcaUint16)(ushort)key, value => (Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath)(global::OcaNative.OcaSignalPath*)value);
        }
    }

    static class ProtoSignalPathConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath> ConvertNativeToManaged(global::OcaNative.NativeProtoSignalPathMap* native)
        {
            return NativeCollections.Map(native, key => (OcaUint16)(ushort)key, value => (Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath)(global::OcaNative.OcaProtoSignalPath*)value);
        }
    }

    static class PinMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex, Oca.Occ.DataTypes.Framework.OcaONo> ConvertNativeToManaged(global::OcaNative.NativePinIndexONoMap* native)
        {
            // Here the value word holds the object number itself, not a pointer. Going through
            // ulong to uint keeps its low 32 bits, so a word of 0x10005 gives object number 65541.
            return NativeCollections.Map(native, key => (Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex)(ushort)key, value => (Oca.Occ.DataTypes.Framework.OcaONo)(uint)(ulong)value);
        }
    }

    static class PinIndexMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Framework.OcaONo, Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex> ConvertNativeToManaged(global::OcaNative.NativeConnectorPinIndexMap* native)
        {
            // The reverse of PinMapConverter: the key is taken whole as the object number, and the
            // value keeps only its low 16 bits as the pin index, so 0x10005 gives pin index 5.
            return NativeCollections.Map(native, key => (Oca.Occ.DataTypes.Framework.OcaONo)key, value => (Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex)(ushort)(ulong)value);
        }
    }

    static class OcaMediaCodingSchemeMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, OcaString> ConvertNativeToManaged(global::OcaNative.NativeMediaCodingSchemeMap* native)
        {
            return NativeCollections.Map(native, key => (Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID)(ushort)key, value => (OcaString)(global::OcaNative.OcaString*)value);
        }
    }

    static class PortMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> ConvertNativeToManaged(global::OcaNative.NativePortMap* native)
        {
            return NativeCollections.Map(native, key => (OcaUint16)(ushort)key, value => PortID((ulong)value));
        }

        /// <summary>
        /// A port ID in a map value: mode in bits 16..23, index in bits 0..15.
        /// </summary>
        internal static Oca.Occ.DataTypes.BlockMatrix.OcaPortID PortID(ulong value)
        {
            // For example, the value 0x20007 gives mode (byte)(0x20007 >> 16) = 2 and index
            // (ushort)0x20007 = 7. Bits above 23 are dropped.
            return new Oca.Occ.DataTypes.BlockMatrix.OcaPortID((Oca.Occ.DataTypes.BlockMatrix.OcaPortMode)(byte)(value >> 16), (OcaUint16)(ushort)value);
        }

        public static unsafe void ConvertManagedToNative(IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> managed, global::OcaNative.NativePortMap* native)
        {
            // Clearing first leaves the native map with exactly the managed entries, rather than
            // merging them into the old ones.
            global::OcaNative.ManagedAdditionsNative.NativeMap_Clear(native);
            foreach (KeyValuePair<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> entry in managed)
            {
                // Packs the pair as PortID unpacks it: mode 2 and index 7 give (2 << 16) | 7 =
                // 0x20007, stored as the pointer-sized value, and PortID turns that back into mode
                // 2 and index 7.
                global::OcaNative.ManagedAdditionsNative.NativeMap_Add(native, (ushort)entry.Key, (void*)(((ulong)(byte)entry.Value.Mode << 16) | (ushort)entry.Value.Index));
            }
        }
    }

    static unsafe class FlowMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> ConvertNativeToManaged(global::OcaNative.NativeFlowMap* native)
        {
            // The type arguments are given explicitly because inference from the lambda would pick
            // NativeDanteFlow as V, and a dictionary of that type cannot be returned as a
            // dictionary of the base flow type.
            return NativeCollections.Map<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow>(native, key => (OcaUint16)(ushort)key, value => new NativeDanteFlow((global::OcaNative.OcaNetworkDanteFlow*)value));
        }

        /// <summary>
        /// A flow as the native map holds it.
        /// </summary>
        private sealed class NativeDanteFlow : Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow
        {
            /// <summary>
            /// Holds the pointer as given and hands it out through FlowNative. Nothing in this
            /// class frees it.
            /// </summary>
            private readonly global::OcaNative.OcaNetworkDanteFlow* m_native;

            public NativeDanteFlow(global::OcaNative.OcaNetworkDanteFlow* native)
            {
                m_native = native;
            }

            protected override global::OcaNative.OcaNetworkDanteFlow* FlowNative
            {
                get { return m_native; }
            }
        }
    }

    static class NativeListConverter
    {
        /// <summary>
        /// The matrix members: a native list of X*Y object numbers, column by column (x outer).
        /// </summary>
        public static unsafe OcaList2D<Oca.Occ.DataTypes.Framework.OcaONo> ConvertNativeToManaged(global::OcaNative.NativeMatrixMembers* native, bool byColumns)
        {
            ushort sizeX = global::OcaNative.ManagedAdditionsNative.NativeMatrix_SizeX(native);
            ushort sizeY = global::OcaNative.ManagedAdditionsNative.NativeMatrix_SizeY(native);
            // Both sizes come from the native matrix, and every cell of the sizeX by sizeY grid is
            // filled below.
            OcaList2D<Oca.Occ.DataTypes.Framework.OcaONo> members = new OcaList2D<Oca.Occ.DataTypes.Framework.OcaONo>(sizeX, sizeY);
            for (int x = 0; x < sizeX; x++)
            {
                for (int y = 0; y < sizeY; y++)
                {
                    // Either order maps each (x, y) to a distinct index in 0..sizeX*sizeY-1. With
                    // sizeX = 3 and sizeY = 2, cell (1, 1) reads index 1*2+1 = 3 by columns, and
                    // index 1*3+1 = 4 otherwise.
                    uint index = byColumns ? (uint)(x * sizeY + y) : (uint)(y * sizeX + x);
                    // The matrix pointer is read with the same 32-bit list getter as an object
                    // number list.
                    members[x, y] = (Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.ManagedAdditionsNative.NativeList_GetUInt32(native, index);
                }
            }
            return members;
        }
    }
    static class PortIDMapConverter
    {
        /// <summary>
        /// Map values are port IDs: mode in bits 16..23, index in bits 0..15.
        /// </summary>
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> ConvertNativeToManaged(global::OcaNative.NativePortIDMap* native)
        {
            // Uses the same mode and index packing as PortMapConverter, so both map kinds unpack
            // alike.
            return NativeCollections.Map(native, key => (OcaUint16)(ushort)key, value => PortMapConverter.PortID((ulong)value));
        }
    }

    static class OcaApplicationNetworkProxySystemInterfaceList
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor> ConvertNativeToManaged(global::OcaNative.OcaApplicationNetworkProxySystemInterfaceList* native)
        {
            // Elements are pointers to native system interface descriptors, turned into the
            // managed type by its conversion from the native pointer.
            return NativeCollections.List(native, (list, index) => (Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor)(global::OcaNative.OcaNetworkSystemInterfaceDescriptor*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(list, index));
        }
    }
}
