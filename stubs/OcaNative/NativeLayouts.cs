// Stand-in for the native OCA stack: native value types whose layout the managed
// wrappers read directly (fields and fixed offsets), so this stand-in lays them out the same way.
using System.Runtime.InteropServices;

namespace OcaNative
{
    /// <summary>A 3-byte blob: the bytes start 4 bytes in (NativeBlobFixedLen3Converter).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeBlob3
    {
        public uint Size;
        public fixed byte Data[4];
    }

    /// <summary>A 4-byte blob: the bytes start 4 bytes in (NativeBlobFixedLen4Converter).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeBlob4
    {
        public uint Size;
        public fixed byte Data[4];
    }

    /// <summary>A model GUID: manufacturer code and model code (the reserved byte is not kept).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaModelGUID
    {
        public NativeBlob3 MfrCode;
        public NativeBlob4 ModelCode;
    }

    /// <summary>An event ID: definition level and event index.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaEventID
    {
        public int m_defLevel;
        public int m_eventIndex;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaCodingSchemeID
    {
        private long data;
    }

    /// <summary>
    /// A blob (and a string, as UTF-8): 16 bytes, the byte count at +4 and the data pointer at +8
    /// (as ManagedAdditionsNative and the wrappers read it).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public unsafe partial struct OcaBlob
    {
        [FieldOffset(4)]
        public ushort Size;
        [FieldOffset(8)]
        public byte* Data;
    }

    /// <summary>A network address: its value is a blob (for OCP.1: host string and port).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkAddress
    {
        public OcaBlob Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkNodeID
    {
        public OcaBlob Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSystemInterfaceID
    {
        public OcaBlob SystemInterfaceHandle;
        public OcaNetworkAddress MyNetworkAddress;
    }
}
