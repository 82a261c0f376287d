// Stand-in for the native OCA/OCP stack: the native functions that Oca.Ocp1
// calls, declared with the types of its call sites. A function no program reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class NativeOcp1TcpControlNetwork
    {
        public static bool CloseUdpNotificationSocket(global::OcaNative.OcaRoot* p0) { return default(bool); }
        public static ushort GetInsecureListenSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static byte GetMaximumReceivedUdpEventMessagesProcessed(global::OcaNative.OcaRoot* p0) { return default(byte); }
        public static ushort GetSecureListenSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static ushort GetUdpNotificationSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static bool IsSessionIDValid(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
        public static bool JoinUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool LeaveUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool OpenUdpNotificationSocket(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
        public static void SetMaximumReceivedUdpEventMessagesProcessed(global::OcaNative.OcaRoot* p0, byte p1) {  }
    }
    public unsafe static partial class NativeOcp1UdpControlNetwork
    {
        public static bool CloseUdpNotificationSocket(global::OcaNative.OcaRoot* p0) { return default(bool); }
        public static ushort GetInsecureListenSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static ushort GetUdpNotificationSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static bool IsSessionIDValid(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
        public static bool JoinUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool LeaveUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool OpenUdpNotificationSocket(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
    }
    public unsafe static partial class NativeOcp1UdpNetwork
    {
        public static bool CloseUdpNotificationSocket(global::OcaNative.OcaRoot* p0) { return default(bool); }
        public static ushort GetInsecureListenSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static ushort GetUdpNotificationSocketPort(global::OcaNative.OcaRoot* p0) { return default(ushort); }
        public static bool IsSessionIDValid(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
        public static bool JoinUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool LeaveUdpNotificationMulticastGroup(global::OcaNative.OcaRoot* p0, global::OcaNative.Ocp1NetworkAddress* p1) { return default(bool); }
        public static bool OpenUdpNotificationSocket(global::OcaNative.OcaRoot* p0, ushort p1) { return default(bool); }
    }
}
