using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    // Converters from the native lists and maps to .NET collections. A native list holds a count
    // and its elements; a native map holds a count and (key, value) entries; both are read through
    // the native accessors.

    static class ONoListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> ConvertNativeToManaged(global::OcaNative.NativeONoList* native)
        {
            List<Oca.Occ.DataTypes.Framework.OcaONo> l_collection = new List<Oca.Occ.DataTypes.Framework.OcaONo>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.ManagedAdditionsNative.NativeList_GetUInt32(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo>(l_collection);
        }
    }

    static class Float32ListConverter
    {
        public static unsafe ReadOnlyCollection<OcaFloat32> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            List<OcaFloat32> l_collection = new List<OcaFloat32>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((OcaFloat32)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(native, index));
            }
            return new ReadOnlyCollection<OcaFloat32>(l_collection);
        }
    }

    static class ThresholdListMarshaller
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBz> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            List<Oca.Occ.DataTypes.Worker.OcaDBz> l_collection = new List<Oca.Occ.DataTypes.Worker.OcaDBz>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Worker.OcaDBz)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBz>(l_collection);
        }
    }

    static class DBrListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBr> ConvertNativeToManaged(global::OcaNative.NativeDBrList* native)
        {
            List<Oca.Occ.DataTypes.Worker.OcaDBr> l_collection = new List<Oca.Occ.DataTypes.Worker.OcaDBr>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Worker.OcaDBr)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaDBr>(l_collection);
        }
    }

    static class OcaList_OcaFrequency
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaFrequency> ConvertNativeToManaged(global::OcaNative.NativeFloat32List* native)
        {
            List<Oca.Occ.DataTypes.Worker.OcaFrequency> l_collection = new List<Oca.Occ.DataTypes.Worker.OcaFrequency>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Worker.OcaFrequency)global::OcaNative.ManagedAdditionsNative.NativeList_GetSingle(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Worker.OcaFrequency>(l_collection);
        }
    }

    static class NativeFloat64ListConverter
    {
        public static unsafe ReadOnlyCollection<OcaFloat64> ConvertNativeToManaged(global::OcaNative.NativeFloat64List* native)
        {
            List<OcaFloat64> l_collection = new List<OcaFloat64>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((OcaFloat64)global::OcaNative.ManagedAdditionsNative.NativeList_GetDouble(native, index));
            }
            return new ReadOnlyCollection<OcaFloat64>(l_collection);
        }
    }

    static class NativeEncodingListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> ConvertNativeToManaged(global::OcaNative.NativeEncodingList* native)
        {
            List<Oca.Occ.DataTypes.Network.Media.OcaEncoding> l_collection = new List<Oca.Occ.DataTypes.Network.Media.OcaEncoding>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Network.Media.OcaEncoding)global::OcaNative.ManagedAdditionsNative.NativeList_GetByte(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding>(l_collection);
        }
    }

    static class MediaClockTypeListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> ConvertNativeToManaged(global::OcaNative.NativeMediaClockTypeList* native)
        {
            List<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> l_collection = new List<Oca.Occ.DataTypes.Sampling.OcaMediaClockType>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Sampling.OcaMediaClockType)global::OcaNative.ManagedAdditionsNative.NativeList_GetByte(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType>(l_collection);
        }
    }

    static class NativePropertyListConverter
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty> ConvertNativeToManaged(global::OcaNative.NativePropertyList* native)
        {
            List<Oca.Occ.DataTypes.Framework.OcaProperty> l_collection = new List<Oca.Occ.DataTypes.Framework.OcaProperty>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Framework.OcaProperty)(global::OcaNative.OcaProperty*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty>(l_collection);
        }
    }

    static class OcaPortList
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.BlockMatrix.OcaPort> ConvertNativeToManaged(global::OcaNative.OcaPortList* native)
        {
            List<Oca.Occ.DataTypes.BlockMatrix.OcaPort> l_collection = new List<Oca.Occ.DataTypes.BlockMatrix.OcaPort>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.BlockMatrix.OcaPort)(global::OcaNative.OcaPort*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.BlockMatrix.OcaPort>(l_collection);
        }
    }

    static class SignalPathMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath> ConvertNativeToManaged(global::OcaNative.NativeSignalPathMap* native)
        {
            Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath> l_map = new Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(OcaUint16)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = (Oca.Occ.DataTypes.BlockMatrix.OcaSignalPath)(global::OcaNative.OcaSignalPath*)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
            }
            return l_map;
        }
    }

    static class ProtoSignalPathConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath> ConvertNativeToManaged(global::OcaNative.NativeProtoSignalPathMap* native)
        {
            Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath> l_map = new Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(OcaUint16)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = (Oca.Occ.DataTypes.BlockMatrix.OcaProtoSignalPath)(global::OcaNative.OcaProtoSignalPath*)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
            }
            return l_map;
        }
    }

    static class PinMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex, Oca.Occ.DataTypes.Framework.OcaONo> ConvertNativeToManaged(global::OcaNative.NativePinIndexONoMap* native)
        {
            Dictionary<Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex, Oca.Occ.DataTypes.Framework.OcaONo> l_map = new Dictionary<Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex, Oca.Occ.DataTypes.Framework.OcaONo>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = (Oca.Occ.DataTypes.Framework.OcaONo)(uint)(ulong)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
            }
            return l_map;
        }
    }

    static class PinIndexMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Framework.OcaONo, Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex> ConvertNativeToManaged(global::OcaNative.NativeConnectorPinIndexMap* native)
        {
            Dictionary<Oca.Occ.DataTypes.Framework.OcaONo, Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex> l_map = new Dictionary<Oca.Occ.DataTypes.Framework.OcaONo, Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = (Oca.Occ.DataTypes.Network.Media.OcaStreamConnectorPinIndex)(ushort)(ulong)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
            }
            return l_map;
        }
    }

    static class OcaMediaCodingSchemeMapConverter
    {
        public static unsafe IDictionary<Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, OcaString> ConvertNativeToManaged(global::OcaNative.NativeMediaCodingSchemeMap* native)
        {
            Dictionary<Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, OcaString> l_map = new Dictionary<Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, OcaString>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = (OcaString)(global::OcaNative.OcaString*)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
            }
            return l_map;
        }
    }

    static class PortMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> ConvertNativeToManaged(global::OcaNative.NativePortMap* native)
        {
            Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> l_map = new Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(OcaUint16)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = PortID((ulong)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index));
            }
            return l_map;
        }

        /// <summary>
        /// A port ID in a map value: mode in bits 16..23, index in bits 0..15.
        /// </summary>
        private static Oca.Occ.DataTypes.BlockMatrix.OcaPortID PortID(ulong value)
        {
            return new Oca.Occ.DataTypes.BlockMatrix.OcaPortID((Oca.Occ.DataTypes.BlockMatrix.OcaPortMode)(byte)(value >> 16), (OcaUint16)(ushort)value);
        }

        public static unsafe void ConvertManagedToNative(IDictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> managed, global::OcaNative.NativePortMap* native)
        {
            global::OcaNative.ManagedAdditionsNative.NativeMap_Clear(native);
            foreach (KeyValuePair<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> entry in managed)
            {
                global::OcaNative.ManagedAdditionsNative.NativeMap_Add(native, (ushort)entry.Key, (void*)(((ulong)(byte)entry.Value.Mode << 16) | (ushort)entry.Value.Index));
            }
        }
    }

    static unsafe class FlowMapConverter
    {
        public static unsafe IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> ConvertNativeToManaged(global::OcaNative.NativeFlowMap* native)
        {
            Dictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> l_map = new Dictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_map[(OcaUint16)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] = new NativeDanteFlow((global::OcaNative.OcaNetworkDanteFlow*)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index));
            }
            return l_map;
        }

        /// <summary>
        /// A flow as the native map holds it.
        /// </summary>
        private sealed class NativeDanteFlow : Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow
        {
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
            OcaList2D<Oca.Occ.DataTypes.Framework.OcaONo> members = new OcaList2D<Oca.Occ.DataTypes.Framework.OcaONo>(sizeX, sizeY);
            for (int x = 0; x < sizeX; x++)
            {
                for (int y = 0; y < sizeY; y++)
                {
                    uint index = byColumns ? (uint)(x * sizeY + y) : (uint)(y * sizeX + x);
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
            Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID> l_map = new Dictionary<OcaUint16, Oca.Occ.DataTypes.BlockMatrix.OcaPortID>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                ulong value = (ulong)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(native, index);
                l_map[(OcaUint16)(ushort)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(native, index)] =
                    new Oca.Occ.DataTypes.BlockMatrix.OcaPortID((Oca.Occ.DataTypes.BlockMatrix.OcaPortMode)(byte)(value >> 16), (OcaUint16)(ushort)value);
            }
            return l_map;
        }
    }

    static class OcaApplicationNetworkProxySystemInterfaceList
    {
        public static unsafe ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor> ConvertNativeToManaged(global::OcaNative.OcaApplicationNetworkProxySystemInterfaceList* native)
        {
            List<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor> l_collection = new List<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor>();
            uint count = global::OcaNative.ManagedAdditionsNative.NativeList_Count(native);
            for (uint index = 0; index < count; ++index)
            {
                l_collection.Add((Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor)(global::OcaNative.OcaNetworkSystemInterfaceDescriptor*)global::OcaNative.ManagedAdditionsNative.NativeList_GetItem(native, index));
            }
            return new ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor>(l_collection);
        }
    }
}
