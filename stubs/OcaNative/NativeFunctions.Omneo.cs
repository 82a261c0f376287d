// Stand-in for the native OCA/OCP stack: the native functions that Ixdalin.Omneo
// calls, declared with the types of its call sites. A function no program reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class Module1
    {
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetSt2110Enabled(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetSt2110Enabled(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetAddressPrefix(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetAddressPrefix(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetDestinationPort(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetDestinationPort(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetTransmitFlowPacketTime(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetTransmitFlowPacketTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetReceiveLatency(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetReceiveLatency(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_SetMultiple(ushort p0, uint p1, object p2, object p3, object p4, object p5, object p6) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110Proxy_EndSetMultiple(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class NativeMethods
    {
        public static bool AreEqual(global::OcaNative.OmneoServiceCounter* p0, global::OcaNative.OmneoServiceCounter* p1) { return default(bool); }
        public static bool AreMediaStreamParametersEqual(global::OcaNative.OcaMediaStreamParameters* p0, global::OcaNative.OcaMediaStreamParameters* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus AudioValidatorAddInputChannel(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorAddOutputChannel(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndAddInputChannel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndAddOutputChannel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndRemoveInputChannel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndRemoveOutputChannel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndSetInputInterface(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndSetOutputAudioSignal(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorEndSetOutputInterface(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorRemoveInputChannel(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorRemoveOutputChannel(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorSetInputInterface(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorSetOutputAudioSignal(ushort p0, uint p1, global::OcaNative.OcaTransferFunction* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus AudioValidatorSetOutputInterface(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OmneoServiceCounter* Construct(global::OcaNative.OmneoServiceCounter* p0, global::OcaNative.OcaString* p1, uint p2) { return p0; }
        public static global::OcaNative.OmneoServiceCounter* Construct(global::OcaNative.OmneoServiceCounter* p0, global::OcaNative.OmneoServiceCounter* p1) { return p0; }
        public static global::OcaNative.OmneoMediaStreamParametersSt2110* ConstructSt2110Parameters(global::OcaNative.OmneoMediaStreamParametersSt2110* p0, ushort p1, global::OcaNative.OcaString* p2, ulong p3, ulong p4, global::OcaNative.Ocp1NetworkAddress* p5, global::OcaNative.OcaString* p6, global::OcaNative.Ocp1NetworkAddress* p7, byte p8, global::OcaNative.OcaString* p9, float p10, uint p11, float p12, byte p13) { return p0; }
        public static global::OcaNative.OmneoMediaStreamParametersSt2110* ConstructSt2110Parameters(global::OcaNative.OmneoMediaStreamParametersSt2110* p0, void* p1) { return p0; }
        public static void Delete(void* p0, ulong p1) {  }
        public static float GetLinkOffset(void* p0) { return default(float); }
        public static uint GetOffset(void* p0) { return default(uint); }
        public static float GetPacketTime(void* p0) { return default(float); }
        public static byte GetPayloadType(void* p0) { return default(byte); }
        public static ushort GetSdpVersion(void* p0) { return default(ushort); }
        public static ulong GetSessionId(void* p0) { return default(ulong); }
        public static ulong GetSessionVersion(void* p0) { return default(ulong); }
        public static byte GetTimeToLive(void* p0) { return default(byte); }
        public static global::OcaNative.OmneoServiceCounter* New(ulong p0) { return (global::OcaNative.OmneoServiceCounter*)NativeMemory.Alloc((long)p0); }
        public static ushort OmneoConnectionHelper_ConnectInsecure(IntPtr p0, uint p1, object p2, ushort p3, object p4, object p5, object p6) { return default(ushort); }
        public static int OmneoConnectionHelper_GeneratePrivateKey(int p0, IntPtr p1) { return default(int); }
        public static IntPtr OmneoConnectionHelper_new() { return default(IntPtr); }
        public static void SetLinkOffset(void* p0, float p1) {  }
        public static void SetPayloadType(void* p0, byte p1) {  }
        public static void @delete(void* p0, ulong p1) {  }
        /// <summary>
        /// This stub hands out memory from one fixed arena below 2 GB, already zeroed, and throws
        /// OutOfMemoryException once the arena runs out. C++ operator new, whose signature this
        /// matches, gives uninitialized heap memory and throws std::bad_alloc when it fails.
        /// </summary>
        public static void* @new(ulong p0) { return (void*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe partial struct OmneoNeighborDiscoveryProtocolMemoryStatistics
    {
        public static global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* Construct(global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* p0, ushort p1, ushort p2, ushort p3, ushort p4, ushort p5, ushort p6, ushort p7, ushort p8, bool p9, ushort p10, ushort p11, ushort p12, ushort p13, ushort p14, ushort p15, ushort p16, ushort p17, bool p18) { return p0; }
        public static global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* Construct(global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* p0, global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* p1) { return p0; }
    }
}
