// Stand-in for the native OCA/OCP stack: the native functions that part 023
// calls, declared with the types of its call sites. A function no job reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class Module1
    {
        public static void dst() {  }
        public static bool dui(global::OcaNative.OcpPeriodicSubscription* p0, global::OcaNative.OcpPeriodicSubscription* p1) { return default(bool); }
        public static bool duk(global::OcaNative.OcpPropertyID* p0, global::OcaNative.OcpPropertyID* p1) { return default(bool); }
        public static bool dul(global::OcaNative.OcpSubscription* p0, global::OcaNative.OcpSubscription* p1) { return default(bool); }
        public static bool dum(global::OcaNative.OcpVersion* p0, global::OcaNative.OcpVersion* p1) { return default(bool); }
        public static global::OcaNative.OcpRoot* dun() { return default(global::OcaNative.OcpRoot*); }
        public static void duo() {  }
        public static global::OcaNative.OcpStatus dva(global::OcaNative.OcpRoot* p0, bool p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus dve(global::OcaNative.OcpRoot* p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static void dvj(global::OcaNative.OcpRoot* p0, bool p1) {  }
        public static void dvk(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpDeviceManager.OperationalState p1) {  }
        public static void dvl(global::OcaNative.OcpRoot* p0) {  }
        public static bool dvm(global::OcaNative.OcpRoot* p0) { return default(bool); }
        public static byte dvo() { return default(byte); }
        public static global::OcaNative.OcpRoot* dvp() { return default(global::OcaNative.OcpRoot*); }
        public static void dvq() {  }
        public static global::OcaNative.OcpStatus dvs(global::OcaNative.OcpRoot* p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus dvu(global::OcaNative.OcpRoot* p0, uint p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static void dvv(global::OcaNative.OcpRoot* p0) {  }
        public static byte dvy() { return default(byte); }
        public static byte dwa() { return default(byte); }
        public static global::OcaNative.OcpRoot* dwb() { return default(global::OcaNative.OcpRoot*); }
        public static bool dwd(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpRoot* p1) { return default(bool); }
        public static void dwe(global::OcaNative.OcpRoot* p0, uint p1) {  }
        public static byte dwg() { return default(byte); }
        public static global::OcaNative.OcpRoot* dwh() { return default(global::OcaNative.OcpRoot*); }
        public static void dwi() {  }
        public static global::OcaNative.OcpStatus dwj(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus dwk(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus dwl(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpPeriodicSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus dwm(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpPeriodicSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static byte dwo() { return default(byte); }
        public static byte bwh { get { return default(byte); } }
    }
    public unsafe static partial class OCPDeviceManagerProxy_Helper
    {
        public static string ConvertString(global::OcaNative.NativeString* p0) { return default(string); }
    }
    public unsafe static partial class Operators
    {
        public static void @delete(global::OcaNative.ProxyEventHandler* p0) {  }
        public static global::OcaNative.ProxyEventHandler* @new(int p0) { return (global::OcaNative.ProxyEventHandler*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe static partial class UnsafeNativeMethods
    {
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_BeginHostProcessorImageUpdate(ushort p0) => (global::OcaNative.OcpStatus)OcpDeviceStandIn.BeginHostProcessorImageUpdate(p0);
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_EndAddHostProcessorImageData(uint p0) { byte[] response; return (global::OcaNative.OcpStatus)OcpNative.OcpCommandHandlerController_End(p0, out response); }
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_EndBeginCAPModuleUpdate(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_EndBeginHostProcessorImageUpdate(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static bool Managers_FirmwareManager_EndHostProcessorImageUpdate(ushort p0) => OcpDeviceStandIn.EndHostProcessorImageUpdate(p0);
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_EndVerifyHostProcessorImage(uint p0) { byte[] response; return (global::OcaNative.OcpStatus)OcpNative.OcpCommandHandlerController_End(p0, out response); }
        public static global::OcaNative.OcpStatus Managers_FirmwareManager_VerifyHostProcessorImage(ushort p0, uint p1) => (global::OcaNative.OcpStatus)OcpDeviceStandIn.VerifyHostProcessorImage(p0, p1);
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_AddPeriodicSubscriptionSingle(ushort p0, global::OcaNative.OcpPeriodicSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_AddSubscription(ushort p0, global::OcaNative.OcpSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_EndAddPeriodicSubscription(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_EndAddSubscription(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_EndRemovePeriodicSubscription(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_EndRemoveSubscription(uint p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_RemovePeriodicSubscriptionSingle(ushort p0, global::OcaNative.OcpPeriodicSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus Managers_SubscriptionManager_RemoveSubscription(ushort p0, global::OcaNative.OcpSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
    }
}
