// Stand-in for the native OCA/OCP stack: the native functions that Ixdalin.CAP.OCP
// calls, declared with the types of its call sites. A function no program reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class Module1
    {
        public static void OcpObjectListManager_ReleaseInstance() {  }
        /// <summary>
        /// Each equality check here returns false for any pair, even when the same pointer is
        /// passed twice. A real equality test holds every value equal to itself.
        /// </summary>
        public static bool OcpPeriodicSubscription_Equals(global::OcaNative.OcpPeriodicSubscription* p0, global::OcaNative.OcpPeriodicSubscription* p1) { return default(bool); }
        public static bool OcpPropertyID_Equals(global::OcaNative.OcpPropertyID* p0, global::OcaNative.OcpPropertyID* p1) { return default(bool); }
        public static bool OcpSubscription_Equals(global::OcaNative.OcpSubscription* p0, global::OcaNative.OcpSubscription* p1) { return default(bool); }
        public static bool OcpVersion_Equals(global::OcaNative.OcpVersion* p0, global::OcaNative.OcpVersion* p1) { return default(bool); }
        /// <summary>
        /// Each manager instance getter here returns a null root instead of the manager object. The
        /// calls below that take a root ignore it, so the null is never read.
        /// </summary>
        public static global::OcaNative.OcpRoot* OcpDeviceManager_GetInstance() { return default(global::OcaNative.OcpRoot*); }
        public static void OcpDeviceManager_ReleaseInstance() {  }
        public static global::OcaNative.OcpStatus OcpDeviceManager_SetEnabled(global::OcaNative.OcpRoot* p0, bool p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus OcpDeviceManager_ClearResetCause(global::OcaNative.OcpRoot* p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static void OcpDeviceManager_SetErrorState(global::OcaNative.OcpRoot* p0, bool p1) {  }
        public static void OcpDeviceManager_SetOperationalState(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpDeviceManager.OperationalState p1) {  }
        public static void OcpDeviceManager_ResetDevice(global::OcaNative.OcpRoot* p0) {  }
        public static bool OcpDeviceManager_ReregisterServices(global::OcaNative.OcpRoot* p0) { return default(bool); }
        public static byte OcpDeviceManager_GetClassVersion() { return default(byte); }
        public static global::OcaNative.OcpRoot* OcpFirmwareManager_GetInstance() { return default(global::OcaNative.OcpRoot*); }
        public static void OcpFirmwareManager_ReleaseInstance() {  }
        public static global::OcaNative.OcpStatus OcpFirmwareManager_BeginHostProcessorImageUpdate(global::OcaNative.OcpRoot* p0) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus OcpFirmwareManager_VerifyHostProcessorImage(global::OcaNative.OcpRoot* p0, uint p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static void OcpFirmwareManager_EndHostProcessorImageUpdate(global::OcaNative.OcpRoot* p0) {  }
        public static byte OcpFirmwareManager_GetClassVersion() { return default(byte); }
        public static byte OcpManager_GetClassVersion() { return default(byte); }
        public static global::OcaNative.OcpRoot* OcpObjectListManager_GetInstance() { return default(global::OcaNative.OcpRoot*); }
        public static bool OcpObjectListManager_AddObject(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpRoot* p1) { return default(bool); }
        public static void OcpObjectListManager_RemoveObject(global::OcaNative.OcpRoot* p0, uint p1) {  }
        public static byte OcpObjectListManager_GetClassVersion() { return default(byte); }
        public static global::OcaNative.OcpRoot* OcpSubscriptionManager_GetInstance() { return default(global::OcaNative.OcpRoot*); }
        public static void OcpSubscriptionManager_ReleaseInstance() {  }
        public static global::OcaNative.OcpStatus OcpSubscriptionManager_AddSubscription(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus OcpSubscriptionManager_RemoveSubscription(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus OcpSubscriptionManager_AddPeriodicSubscription(global::OcaNative.OcpRoot* p0, ushort p1, global::OcaNative.OcpPeriodicSubscription* p2) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static global::OcaNative.OcpStatus OcpSubscriptionManager_RemovePeriodicSubscription(global::OcaNative.OcpRoot* p0, global::OcaNative.OcpPeriodicSubscription* p1) { return global::OcaNative.OcpStatus.DeviceSpecific; }
        public static byte OcpSubscriptionManager_GetClassVersion() { return default(byte); }
        public static byte OcpMessageGeneral_MessageSyncValue { get { return default(byte); } }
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
