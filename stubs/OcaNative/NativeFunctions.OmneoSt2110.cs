// Stand-in for the native OCA/OCP stack: the native functions and types that
// the rest of Ixdalin.Omneo calls (ST 2110 media transport set, PTPv2 time source, service counter, service ID,
// stream parameters, neighbor discovery statistics, connection helper, audio validator), declared with the
// types of their call sites. No program reaches them: a local object is a zeroed native block; every other
// function answers as a device that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class NativeMethods
    {
        public static global::OcaNative.OmneoMediaTransportNetworkSt2110* CreateNetworkSt2110() { return (global::OcaNative.OmneoMediaTransportNetworkSt2110*)NativeMemory.Alloc(sizeof(global::OcaNative.OmneoMediaTransportNetworkSt2110)); }
        /// <summary>
        /// The block stays allocated, because NativeMemory.Free is a no-op here; the native stack's
        /// destroy releases the object.
        /// </summary>
        public static void OmneoMediaTransportNetworkSt2110_Destroy(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0) { NativeMemory.Free(p0); }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetSt2110Enabled(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetAddressPrefix(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetDestinationPort(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetTransmitFlowPacketTime(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetReceiveLatency(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoMediaTransportNetworkSt2110_SetMultiple(global::OcaNative.OmneoMediaTransportNetworkSt2110* p0, object p1, object p2, object p3, object p4, object p5) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OmneoPtpV2TimeSource* OmneoPtpV2TimeSource_CreateWithEventProcessorFactory() { return (global::OcaNative.OmneoPtpV2TimeSource*)NativeMemory.Alloc(sizeof(global::OcaNative.OmneoPtpV2TimeSource)); }
        public static void OmneoPtpV2TimeSource_Destroy(global::OcaNative.OmneoPtpV2TimeSource* p0) { NativeMemory.Free(p0); }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetMode(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetSlaveOnly(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetPriority1(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetPriority2(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetDomainNumber(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetSyncInterval(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetAnnounceInterval(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetMulticastPortTtl(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OmneoPtpV2TimeSource_SetMultiple(global::OcaNative.OmneoPtpV2TimeSource* p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaString* GetUserName(global::OcaNative.OmneoMediaStreamParametersSt2110* p0) { return null; }
        public static global::OcaNative.Ocp1NetworkAddress* GetOriginAddress(global::OcaNative.OmneoMediaStreamParametersSt2110* p0) { return null; }
        public static global::OcaNative.OcaString* GetSessionName(global::OcaNative.OmneoMediaStreamParametersSt2110* p0) { return null; }
        public static global::OcaNative.Ocp1NetworkAddress* GetDestinationAddress(global::OcaNative.OmneoMediaStreamParametersSt2110* p0) { return null; }
        public static global::OcaNative.OcaString* GetMediaLabel(global::OcaNative.OmneoMediaStreamParametersSt2110* p0) { return null; }
        public static global::OcaNative.OcaString* GetHostOrIPAddress(global::OcaNative.Ocp1NetworkAddress* p0) { return null; }
        public static ushort GetPort(global::OcaNative.Ocp1NetworkAddress* p0) { return default(ushort); }
        public static global::OcaNative.OcaString* GetName(global::OcaNative.OmneoServiceCounter* p0) { return null; }
        public static uint GetValue(global::OcaNative.OmneoServiceCounter* p0) { return default(uint); }
        public static global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* OmneoMediaTransportNetworkSt2110ServiceID_CreateFromString(global::OcaNative.OcaString* p0) { return null; }
        public static void OmneoMediaTransportNetworkSt2110ServiceID_Destroy(global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* p0) { }
        public static global::OcaNative.OcaString* OmneoMediaTransportNetworkSt2110ServiceID_GetServiceName(global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* p0) { return null; }
        /// <summary>
        /// Always false here, even when both arguments point to the same ID; an equality operator
        /// on the real IDs gives true for equal values.
        /// </summary>
        public static bool OcaApplicationNetworkServiceID_operator_eq__OcaApplicationNetworkServiceID_cref(global::OcaNative.OcaApplicationNetworkServiceID* p0, global::OcaNative.OcaApplicationNetworkServiceID* p1) { return default(bool); }
        /// <summary>
        /// The empty body releases nothing, whereas the native delete frees the helper.
        /// </summary>
        public static void OmneoConnectionHelper_delete(IntPtr p0) { }
    }
    public enum OmneoAudioInterface : byte
    {
    }
    public partial struct OmneoNeighborDiscoveryProtocolMemoryStatistics
    {
        public ushort m_number_of_small_blocks_client;
        public ushort m_highest_small_block_client;
        public ushort m_number_of_medium_blocks_client;
        public ushort m_highest_medium_block_client;
        public ushort m_number_of_large_blocks_client;
        public ushort m_highest_large_block_client;
        public ushort m_number_of_big_blocks_client;
        public ushort m_highest_big_block_client;
        public bool m_allocated_dynamically_client;
        public ushort m_number_of_small_blocks_server;
        public ushort m_highest_small_block_server;
        public ushort m_number_of_medium_blocks_server;
        public ushort m_highest_medium_block_server;
        public ushort m_number_of_large_blocks_server;
        public ushort m_highest_large_block_server;
        public ushort m_number_of_big_blocks_server;
        public ushort m_highest_big_block_server;
        public bool m_allocated_dynamically_server;
    }
}
