// Stand-in for the native OCA/OCP stack: the native functions that the Oca assembly
// calls, declared with the types of its call sites. A function no program reaches answers as a device
// that does not implement it (OcaStatus.NotImplemented, null, default).
using System;

namespace OcaNative
{
    public unsafe static partial class AESStub
    {
        public unsafe static partial class Internal
        {
            public unsafe static partial class OCC
            {
                public unsafe static partial class ControlClasses
                {
                    public unsafe static partial class Workers
                    {
                        public unsafe static partial class Sensors
                        {
                            public unsafe static partial class OcaGainSensor
                            {
                                public static global::OcaNative.OcaPropertyDescriptor* ReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
                            }
                        }
                    }
                }
                public unsafe static partial class DataTypes
                {
                    public unsafe static partial class Framework
                    {
                        public unsafe static partial class OcaPositionDescriptor
                        {
                            /// <summary>
                            /// All three position comparisons return false for any pair, even one
                            /// pointer passed twice. So no descriptor is equal to itself, and none
                            /// orders before or after another.
                            /// </summary>
                            public static bool Equals(global::OcaNative.OcaPositionDescriptor* p0, global::OcaNative.OcaPositionDescriptor* p1) { return default(bool); }
                            public static bool GreaterThan(global::OcaNative.OcaPositionDescriptor* p0, global::OcaNative.OcaPositionDescriptor* p1) { return default(bool); }
                            public static bool LessThan(global::OcaNative.OcaPositionDescriptor* p0, global::OcaNative.OcaPositionDescriptor* p1) { return default(bool); }
                        }
                    }
                }
            }
        }
    }
    public unsafe static partial class BridgedAPI
    {
        public static void Destroy_OcaDeviceManager() {  }
        public static global::OcaNative.OcaStatus OcaDeviceManager_Clear_Reset_Cause(global::OcaNative.OcaRoot* p0) { return OcaStatus.NotImplemented; }
        public static bool OcaDeviceManager_GetBusy(global::OcaNative.OcaRoot* p0) { return default(bool); }
        public static bool OcaDeviceManager_GetErrorState(global::OcaNative.OcaRoot* p0) { return default(bool); }
        public static global::OcaNative.OcaRoot* OcaDeviceManager_GetInstance() { return default(global::OcaNative.OcaRoot*); }
        public static global::OcaNative.OcaDeviceManagerOperationalState OcaDeviceManager_GetOperationalState(global::OcaNative.OcaRoot* p0) { return default(global::OcaNative.OcaDeviceManagerOperationalState); }
        public static void OcaDeviceManager_Reset(global::OcaNative.OcaRoot* p0) {  }
        public static void OcaDeviceManager_SetBusy(global::OcaNative.OcaRoot* p0, bool p1) {  }
        /// <summary>The name of the local device, as its device manager took it.</summary>
        private static string s_deviceName = string.Empty;
        /// <summary>
        /// The device name round-trips: Set stores the converted text in the one static field and
        /// Get builds a fresh OcaString from it. Both ignore the root p0, so every root reads back
        /// the last name set through any root.
        /// </summary>
        public static global::OcaNative.OcaStatus OcaDeviceManager_GetDevice_Name(global::OcaNative.OcaRoot* p0, out global::OcaNative.OcaString* p1) { p1 = ManagedAdditionsNative.OcaString_Create(s_deviceName); return OcaStatus.OK; }
        public static global::OcaNative.OcaStatus OcaDeviceManager_SetDevice_Name(global::OcaNative.OcaRoot* p0, global::OcaNative.OcaString* p1) { s_deviceName = ManagedAdditionsNative.OcaString_GetValue(p1); return OcaStatus.OK; }
        public static global::OcaNative.OcaStatus OcaDeviceManager_SetDevice_Role(global::OcaNative.OcaRoot* p0, global::OcaNative.OcaString* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaDeviceManager_SetEnabled(global::OcaNative.OcaRoot* p0, bool p1) { return OcaStatus.NotImplemented; }
        public static void OcaDeviceManager_SetErrorState(global::OcaNative.OcaRoot* p0, bool p1) {  }
        public static global::OcaNative.OcaStatus OcaDeviceManager_SetMessage(global::OcaNative.OcaRoot* p0, global::OcaNative.OcaString* p1) { return OcaStatus.NotImplemented; }
        public static void OcaDeviceManager_SetOperationalState(global::OcaNative.OcaRoot* p0, global::OcaNative.OcaDeviceManagerOperationalState p1) {  }
        public static global::OcaNative.OcaStatus OcaDeviceManager_SetUser_Inventory_Code(global::OcaNative.OcaRoot* p0, global::OcaNative.OcaString* p1) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class Interop
    {
        public static void @delete(void* p0, ulong p1) {  }
        public static void* @new(ulong p0) { return (void*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe static partial class JniNative
    {
        public static bool OcaGlobalBlockTypeIdentifierop_Equality(global::OcaNative.OcaGlobalBlockTypeIdentifier* p0, global::OcaNative.OcaGlobalBlockTypeIdentifier* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaMediaClock3EndSetAvailability(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3EndSetCurrentRate(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3EndSetOffset(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3SetAvailability(ushort p0, uint p1, global::OcaNative.OcaMediaClockAvailability p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3SetCurrentRate(ushort p0, uint p1, global::OcaNative.OcaMediaClockRate* p2, uint p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3SetOffset(ushort p0, uint p1, ulong p2) { return OcaStatus.NotImplemented; }
        public static bool OcaMediaSinkConnectorop_Equality(global::OcaNative.OcaMediaSinkConnector* p0, global::OcaNative.OcaMediaSinkConnector* p1) { return default(bool); }
        public static bool OcaMediaSourceConnectorop_Equality(global::OcaNative.OcaMediaSourceConnector* p0, global::OcaNative.OcaMediaSourceConnector* p1) { return default(bool); }
    }
    public unsafe static partial class MemoryManager
    {
        public static void* Allocate(uint p0) { return default(void*); }
        public static void Free(void* p0, uint p1) {  }
    }
    public unsafe static partial class Methods
    {
        /// <summary>
        /// Both constructors return the buffer p0 as given and write none of the other arguments
        /// into it. The built descriptor therefore holds whatever the memory held, not the values
        /// passed in.
        /// </summary>
        public static global::OcaNative.OcaManagerDescriptor* ConstructManagerDescriptor(global::OcaNative.OcaManagerDescriptor* p0, uint p1, global::OcaNative.OcaString* p2, global::OcaNative.OcaClassID* p3, ushort p4) { return p0; }
        public static global::OcaNative.OcaModelDescription* ConstructModelDescription(global::OcaNative.OcaModelDescription* p0, global::OcaNative.OcaString* p1, global::OcaNative.OcaString* p2, global::OcaNative.OcaString* p3) { return p0; }
        public static global::OcaNative.OcaStatus DeviceTimeManagerEndSetDeviceTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DeviceTimeManagerSetDeviceTime(ushort p0, ulong p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* FirmwareManagerComponentVersionsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        /// <summary>
        /// These comparisons return false for any pair, even the same pointer twice, whereas a real
        /// equality test holds a value equal to itself.
        /// </summary>
        public static bool ManagerDescriptorEquals(global::OcaNative.OcaManagerDescriptor* p0, global::OcaNative.OcaManagerDescriptor* p1) { return default(bool); }
        public static bool ModelDescriptionEquals(global::OcaNative.OcaModelDescription* p0, global::OcaNative.OcaModelDescription* p1) { return default(bool); }
        public static void @delete(void* p0) {  }
        public static void* @new(uint p0) { return (void*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe static partial class Module1
    {
        public static global::OcaNative.OcaStatus NetworkSignalChannelAddToConnector(ushort p0, uint p1, uint p2, ushort p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelEndAddToConnector(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelEndRemoveFromConnector(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelEndSetIDAdvertised(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelEndSetNetwork(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelEndSetRemoteChannelID(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelRemoveFromConnector(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelSetIDAdvertised(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelSetNetwork(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus NetworkSignalChannelSetRemoteChannelID(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static void __ExceptionPtrCopy(void* p0, void* p1) {  }
        public static void __ExceptionPtrDestroy(void* p0) {  }
        /// <summary>
        /// Both assignments have empty bodies, so the destination keeps its old contents.
        /// Assignment copies the source into the destination.
        /// </summary>
        public static void OcaNetworkNodeID_Assign(global::OcaNative.OcaNetworkNodeID* p0, global::OcaNative.OcaNetworkNodeID* p1) {  }
        public static void OcaProperty_Assign(global::OcaNative.OcaProperty* p0, global::OcaNative.OcaProperty* p1) {  }
        public static global::OcaNative.OcaStatus OcaNetworkSignalChannelDante_SetChannelLabel(global::OcaNative.OcaNetworkSignalChannelDante* p0, global::OcaNative.OcaString* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetworkSignalChannelDante_GetEncodingsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetworkSignalChannelDante_GetChannelLabelPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetworkSignalChannelDante_GetSampleRatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetworkSignalChannelDante_GetChannelNumberPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaBitstringSensor_GetBitstringPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaBooleanSensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFloat32Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFloat64Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFrequencySensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt16Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt32Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt64Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt8Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaStringSensor_SetMaxLen(global::OcaNative.OcaStringSensor* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaStringSensor_GetStringPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaStringSensor_GetMaxLenPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTemperatureSensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeIntervalSensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaUint16Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaUint32Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaUint64Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaUint8Sensor_GetReadingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaAgentProxy_SetLabel(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return OcaStatus.NotImplemented; }
        public static int OcaAgentProxy_EndSetLabel(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static byte OcaStreamNetworkDanteProxy_DeleteFlow(ushort p0, uint p1, uint p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaStreamNetworkDanteProxy_EndDeleteFlow(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaStreamNetworkDanteProxy_SetRxLatency(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaStreamNetworkDanteProxy_EndSetRxLatency(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkSignalChannelDanteProxy_SetChannelLabel(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkSignalChannelDanteProxy_EndSetChannelLabel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetwork_SetIDAdvertised(global::OcaNative.OcaNetwork* p0, global::OcaNative.OcaNetworkNodeID* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetLinkTypePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetIDAdvertisedPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetControlProtocolPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetMediaProtocolPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetStatusPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetSystemInterfacesPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetMediaPortsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaNetwork_GetStatisticsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        /// <summary>
        /// The bitstring reports zero bytes whatever it holds. SetBit changes nothing and GetBit
        /// returns false for every index, so setting bit 3 to true and reading it back gives false.
        /// </summary>
        public static ushort OcaBitstring_GetNrBytes(global::OcaNative.OcaBitstring* p0) { return default(ushort); }
        public static bool OcaBitstring_GetBit(global::OcaNative.OcaBitstring* p0, ushort p1) { return default(bool); }
        public static void OcaBitstring_SetBit(global::OcaNative.OcaBitstring* p0, ushort p1, bool p2) {  }
        /// <summary>
        /// Returns false for any pair, including a bitstring compared with itself.
        /// </summary>
        public static bool OcaBitstring_Equals(global::OcaNative.OcaBitstring* p0, global::OcaNative.OcaBitstring* p1) { return default(bool); }
        public static bool OcaNetworkSignalChannelID_Equals(global::OcaNative.OcaNetworkSignalChannelID* p0, global::OcaNative.OcaNetworkSignalChannelID* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_SetPortName(ushort p0, uint p1, object p2, object p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetPortName(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_ControlConnector(ushort p0, uint p1, ushort p2, global::OcaNative.OcaMediaConnectorCommand p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndControlConnector(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetSourceConnectorPinMap(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetSinkConnectorPinMap(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_SetConnectorConnection(ushort p0, uint p1, ushort p2, object p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetConnectorConnection(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_SetConnectorCoding(ushort p0, uint p1, ushort p2, object p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetConnectorCoding(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_SetConnectorAlignmentLevel(ushort p0, uint p1, ushort p2, float p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetConnectorAlignmentLevel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_SetConnectorAlignmentGain(ushort p0, uint p1, ushort p2, float p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndSetConnectorAlignmentGain(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_DeleteConnector(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaTransportNetworkProxy_EndDeleteConnector(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// These event ID getters return a null pointer, so any event matched against them compares
        /// with nothing.
        /// </summary>
        public static global::OcaNative.OcaEventID* OcaMediaTransportNetwork_GetSourceConnectorChangedEventID() { return default(global::OcaNative.OcaEventID*); }
        public static global::OcaNative.OcaEventID* OcaMediaTransportNetwork_GetSinkConnectorChangedEventID() { return default(global::OcaNative.OcaEventID*); }
        public static global::OcaNative.OcaEventID* OcaMediaTransportNetwork_GetConnectorStatusChangedEventID() { return default(global::OcaNative.OcaEventID*); }
        public static void @delete(void* p0) {  }
        public static void @delete(void* p0, ulong p1) {  }
        /// <summary>
        /// Returns a null string for every channel ID, whatever p0 holds.
        /// </summary>
        public static global::OcaNative.OcaString* OcaNetworkSignalChannelDanteID_GetChannelID(global::OcaNative.OcaNetworkSignalChannelDanteID* p0) { return default(global::OcaNative.OcaString*); }
        public static void* @new(uint p0) { return (void*)NativeMemory.Alloc((long)p0); }
        public static void* @new(ulong p0) { return (void*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe static partial class NativeMethods
    {
        /// <summary>
        /// Both operations have empty bodies, so the first operand keeps its value: adding or
        /// subtracting one PTP time from another leaves it unchanged.
        /// </summary>
        public static void AddTimePTP(global::OcaNative.OcaTimePTP* p0, global::OcaNative.OcaTimePTP* p1) {  }
        public static void AssignNetworkMediaPortID(global::OcaNative.OcaNetworkMediaPortID* p0, global::OcaNative.OcaNetworkMediaPortID* p1) {  }
        public static void* ConstructLibVolDataProgram(void* p0, global::OcaNative.OcaBlob* p1) { return p0; }
        /// <summary>
        /// The rate fields p1 to p4 are never written into p0, so a rate built here keeps what the
        /// buffer held.
        /// </summary>
        public static global::OcaNative.OcaMediaClockRate* ConstructMediaClockRate(global::OcaNative.OcaMediaClockRate* p0, float p1, float p2, float p3, float p4) { return p0; }
        public static global::OcaNative.OcaLibParamSetAssignment* ConstructOcaLibParamSetAssignment(global::OcaNative.OcaLibParamSetAssignment* p0, global::OcaNative.OcaLibVolIdentifier* p1, uint p2) { return p0; }
        public static global::OcaNative.OcaNetworkHostID* ConstructOcaNetworkHostID(global::OcaNative.OcaNetworkHostID* p0, global::OcaNative.OcaBlob* p1) { return p0; }
        public static global::OcaNative.OcaOPath* ConstructOcaOPath(global::OcaNative.OcaOPath* p0, global::OcaNative.OcaNetworkHostID* p1, uint p2) { return p0; }
        /// <summary>
        /// Both overloads return p0 without storing the seconds, nanoseconds or other arguments
        /// into it.
        /// </summary>
        public static global::OcaNative.OcaTimePTP* ConstructTimePTP(global::OcaNative.OcaTimePTP* p0, ushort p1, byte p2, byte p3, byte p4, byte p5, byte p6, uint p7) { return p0; }
        public static global::OcaNative.OcaTimePTP* ConstructTimePTP(global::OcaNative.OcaTimePTP* p0, bool p1, global::OcaNative.OcaPTPSeconds* p2, uint p3) { return p0; }
        public static void Delete(void* p0) {  }
        public static void Delete(void* p0, int p1) {  }
        public static byte DeleteLibrary(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorEndSetAttackTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorEndSetHoldTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorEndSetLaw(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorEndSetReleaseTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorSetAttackTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorSetHoldTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorSetLaw(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsDetectorSetReleaseTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetAttackTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetDetectionLaw(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetDynamicGainCeiling(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetDynamicGainFloor(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetFunction(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetHoldTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetKneeParameter(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetRatio(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetReleaseTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetThreshold(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsEndSetThresholdPresentationUnits(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetAttackTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetDetectionLaw(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetDynamicGainCeiling(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetDynamicGainFloor(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetFunction(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetHoldTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetKneeParameter(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetRatio(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetReleaseTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetThreshold(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DynamicsSetThresholdPresentationUnits(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static byte EndDeleteLibrary(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte EndSetCurrentPatch(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus FrequencyActuatorEndSetFrequency(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus FrequencyActuatorSetFrequency(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* GetAvailableDecodingSchemesPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetAvailableEncodingSchemesPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetMediaClockCurrentRatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetMediaClockDomainIDPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetMediaClockLockStatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetMediaClockRatesSupportedPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* GetMediaClockTypePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus IdentificationActuatorEndSetActive(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus IdentificationActuatorSetActive(ushort p0, uint p1, bool p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int16ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int16ActuatorSetSetting(ushort p0, uint p1, short p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int32ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int32ActuatorSetSetting(ushort p0, uint p1, int p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int64ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int64ActuatorSetSetting(ushort p0, uint p1, long p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int8ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Int8ActuatorSetSetting(ushort p0, uint p1, sbyte p2) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Returns false for any pair, even one pointer passed twice.
        /// </summary>
        public static bool LibVolDataProgramEquals(void* p0, void* p1) { return default(bool); }
        public static bool LibraryIdentifierEquals(void* p0, void* p1) { return default(bool); }
        public static bool MediaClockRateEquals(global::OcaNative.OcaMediaClockRate* p0, global::OcaNative.OcaMediaClockRate* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus MediaClockSetDomainID(global::OcaNative.OcaMediaClock* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus MediaClockSetType(global::OcaNative.OcaMediaClock* p0, global::OcaNative.OcaMediaClockType p1) { return OcaStatus.NotImplemented; }
        public static void Native_Delete(void* p0, int p1) {  }
        public static void* Native_New(int p0) { return (void*)NativeMemory.Alloc((long)p0); }
        public static global::OcaNative.OcaStatus Native_OcaFilterPolynomialProxy_EndSetCoefficients(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFilterPolynomialProxy_EndSetSampleRate(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFilterPolynomialProxy_SetSampleRate(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFloat32ActuatorProxy_EndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFloat32ActuatorProxy_SetSetting(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFloat64ActuatorProxy_EndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaFloat64ActuatorProxy_SetSetting(ushort p0, uint p1, double p2) { return OcaStatus.NotImplemented; }
        public static void* New(int p0) { return (void*)NativeMemory.Alloc((long)p0); }
        /// <summary>
        /// Returns p0 without writing p1 into it, so the identifier keeps whatever the buffer held.
        /// </summary>
        public static void* NewLibraryIdentifier(void* p0, uint p1) { return p0; }
        public static global::OcaNative.OcaStatus OCALIB_OcaLibrary_DeleteVolume(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaLibrary_EndDeleteVolume(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaLibrary_EndReplaceVolume(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaLibrary_EndSetAccess(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaLibrary_SetAccess(ushort p0, uint p1, global::OcaNative.OcaLibAccess p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_EndSetDomainID(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_EndSetRate(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_EndSetType(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_SetDomainID(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_SetRate(ushort p0, uint p1, global::OcaNative.OcaMediaClockRate* p2) => MelriRiaNative.MediaClock_SetRate(p0, p1, p2);
        public static global::OcaNative.OcaStatus OCALIB_OcaMediaClock_SetType(ushort p0, uint p1, global::OcaNative.OcaMediaClockType p2) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// OCALIB_delete has an empty body. OCALIB_equal returns false for any pair, so an event ID
        /// is not equal to itself here.
        /// </summary>
        public static void OCALIB_delete(global::OcaNative.OcaEventID* p0) {  }
        public static bool OCALIB_equal(global::OcaNative.OcaEventID* p0, global::OcaNative.OcaEventID* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaBitstringActuatorProxy_EndSetBit(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBitstringActuatorProxy_EndSetBitstring(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBitstringActuatorProxy_SetBit(ushort p0, uint p1, ushort p2, bool p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBitstringActuatorProxy_SetBitstring(ushort p0, uint p1, global::OcaNative.OcaBitstring* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaBitstringActuator_BitstringPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaBitstringActuator_SetBit(global::OcaNative.OcaBitstringActuator* p0, ushort p1, bool p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBitstringActuator_SetBitstring(global::OcaNative.OcaBitstringActuator* p0, global::OcaNative.OcaBitstring* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_EndUndefineProtoMember(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_EndUndefineProtoPort(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_EndUndefineProtoSignalPath(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_UndefineProtoMember(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_UndefineProtoPort(ushort p0, uint p1, global::OcaNative.OcaProtoPortIDStruct* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockFactoryProxy_UndefineProtoSignalPath(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static void OcaCurrentSensorConstructionParameters_Release(global::OcaNative.OcaCurrentSensorConstructionParameters* p0) {  }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterArbitraryCurve_GetSampleRatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterArbitraryCurve_GetTransferFunctionPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurve_SetSampleRate(global::OcaNative.OcaFilterArbitraryCurve* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurve_SetTransferFunction(global::OcaNative.OcaFilterArbitraryCurve* p0, global::OcaNative.OcaTransferFunction* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterClassical_GetFrequencyPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterClassical_GetOrderPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterClassical_GetParameterPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterClassical_GetPassbandPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterClassical_GetShapePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFilterClassical_SetFrequency(global::OcaNative.OcaFilterClassical* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassical_SetOrder(global::OcaNative.OcaFilterClassical* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassical_SetParameter(global::OcaNative.OcaFilterClassical* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassical_SetPassband(global::OcaNative.OcaFilterClassical* p0, global::OcaNative.OcaFilterPassband p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassical_SetShape(global::OcaNative.OcaFilterClassical* p0, global::OcaNative.OcaClassicalFilterShape p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterFIR_GetCoefficientsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterFIR_GetLengthPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterFIR_GetSampleRatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFilterFIR_SetSampleRate(global::OcaNative.OcaFilterFIR* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterParametric_GetFrequencyPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterParametric_GetPassbandGainPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterParametric_GetQPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterParametric_GetShapePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFilterParametric_SetFrequency(global::OcaNative.OcaFilterParametric* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterParametric_SetPassbandGain(global::OcaNative.OcaFilterParametric* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterParametric_SetQ(global::OcaNative.OcaFilterParametric* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterParametric_SetShape(global::OcaNative.OcaFilterParametric* p0, global::OcaNative.OcaParametricEQShape p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterPolynomial_GetAPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterPolynomial_GetBPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterPolynomial_GetMaxOrderPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFilterPolynomial_GetSampleRatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFilterPolynomial_SetSampleRate(global::OcaNative.OcaFilterPolynomial* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFloat32Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFloat32Actuator_SetSetting(global::OcaNative.OcaFloat32Actuator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFloat64Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFloat64Actuator_SetSetting(global::OcaNative.OcaFloat64Actuator* p0, double p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaFrequencyActuator_GetFrequencyPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaFrequencyActuator_SetFrequency(global::OcaNative.OcaFrequencyActuator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaGainProxy_EndSetGain(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaGainProxy_SetGain(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaGain_GainPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaGain_SetGain(global::OcaNative.OcaGain* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaIdentificationActuator_GetActivePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaIdentificationActuator_SetActive(global::OcaNative.OcaIdentificationActuator* p0, bool p1, byte p2) { return OcaStatus.NotImplemented; }
        public static void OcaImpedanceSensorConstructionParameters_Release(global::OcaNative.OcaImpedanceSensorConstructionParameters* p0) {  }
        /// <summary>
        /// Equality, GreaterThan and LessThan all return false for every pair of impedances. Wrap
        /// returns p0 without storing its two floats, and Release does nothing.
        /// </summary>
        public static bool OcaImpedance_Equality(global::OcaNative.OcaImpedance* p0, global::OcaNative.OcaImpedance* p1) { return default(bool); }
        public static bool OcaImpedance_GreaterThan(global::OcaNative.OcaImpedance* p0, global::OcaNative.OcaImpedance* p1) { return default(bool); }
        public static bool OcaImpedance_LessThan(global::OcaNative.OcaImpedance* p0, global::OcaNative.OcaImpedance* p1) { return default(bool); }
        public static void OcaImpedance_Release(global::OcaNative.OcaImpedance* p0) {  }
        public static global::OcaNative.OcaImpedance* OcaImpedance_Wrap(global::OcaNative.OcaImpedance* p0, float p1, float p2) { return p0; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt16Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaInt16Actuator_SetSetting(global::OcaNative.OcaInt16Actuator* p0, short p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt32Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaInt32Actuator_SetSetting(global::OcaNative.OcaInt32Actuator* p0, int p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt64Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaInt64Actuator_SetSetting(global::OcaNative.OcaInt64Actuator* p0, long p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaInt8Actuator_GetSettingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaInt8Actuator_SetSetting(global::OcaNative.OcaInt8Actuator* p0, sbyte p1) { return OcaStatus.NotImplemented; }
        public static bool OcaLibParamSetAssignmentEquals(global::OcaNative.OcaLibParamSetAssignment* p0, global::OcaNative.OcaLibParamSetAssignment* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaMuteProxy_EndSetState(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMuteProxy_SetState(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaMute_GetStatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaMute_SetState(global::OcaNative.OcaMute* p0, global::OcaNative.OcaMuteState p1) { return OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_DeleteFlow(ushort p0, uint p1, ushort p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_EndDeleteFlow(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_EndSetEncoding(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_EndSetRxLatency(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_SetEncoding(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetworkDanteProxy_SetRxLatency(ushort p0, uint p1, float p2) => (byte)MelriRiaNative.NetworkDante_SetRxLatency(p0, p1, p2);
        public static bool OcaNetworkHostIDEquals(global::OcaNative.OcaNetworkHostID* p0, global::OcaNative.OcaNetworkHostID* p1) { return default(bool); }
        /// <summary>
        /// Returns a null root, so no network manager object exists here.
        /// </summary>
        public static global::OcaNative.OcaRoot* OcaNetworkManagerCreate() { return default(global::OcaNative.OcaRoot*); }
        public static void OcaNetworkManagerNetworksPropertyDescriptor(global::OcaNative.OcaPropertyDescriptor* p0) {  }
        public static void OcaNetworkManagerStreamNetworksPropertyDescriptor(global::OcaNative.OcaPropertyDescriptor* p0) {  }
        /// <summary>
        /// Create ignores every argument and returns null. The type and host ID getters give the
        /// default and null for any end point, and the equality test returns false even for one
        /// pointer passed twice.
        /// </summary>
        public static global::OcaNative.OcaNetworkMediaEndPoint* OcaNetworkMediaEndPoint_Create(global::OcaNative.OcaNetworkMediaEndPointType p0, global::OcaNative.OcaNetworkAddress* p1, global::OcaNative.OcaNetworkHostID* p2, global::OcaNative.OcaNetworkNodeID* p3, global::OcaNative.OcaNetworkMediaPortID* p4) { return default(global::OcaNative.OcaNetworkMediaEndPoint*); }
        public static void OcaNetworkMediaEndPoint_Dispose(global::OcaNative.OcaNetworkMediaEndPoint* p0) {  }
        public static global::OcaNative.OcaNetworkMediaEndPointType OcaNetworkMediaEndPoint_get_EndPointType(global::OcaNative.OcaNetworkMediaEndPoint* p0) { return default(global::OcaNative.OcaNetworkMediaEndPointType); }
        public static global::OcaNative.OcaNetworkHostID* OcaNetworkMediaEndPoint_get_HostID(global::OcaNative.OcaNetworkMediaEndPoint* p0) { return default(global::OcaNative.OcaNetworkHostID*); }
        public static global::OcaNative.OcaNetworkAddress* OcaNetworkMediaEndPoint_get_NetworkAddress(global::OcaNative.OcaNetworkMediaEndPoint* p0) { return default(global::OcaNative.OcaNetworkAddress*); }
        public static global::OcaNative.OcaNetworkNodeID* OcaNetworkMediaEndPoint_get_NodeID(global::OcaNative.OcaNetworkMediaEndPoint* p0) => (global::OcaNative.OcaNetworkNodeID*)MelriRiaNative.EndPoint_GetPart(p0, 1);
        public static global::OcaNative.OcaNetworkMediaPortID* OcaNetworkMediaEndPoint_get_PortID(global::OcaNative.OcaNetworkMediaEndPoint* p0) => (global::OcaNative.OcaNetworkMediaPortID*)MelriRiaNative.EndPoint_GetPart(p0, 0);
        public static bool OcaNetworkMediaEndPoint_op_Equal(global::OcaNative.OcaNetworkMediaEndPoint* p0, global::OcaNative.OcaNetworkMediaEndPoint* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortDanteProxy_AddLabel(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return OcaStatus.NotImplemented; }
        public static int OcaNetworkMediaPortDanteProxy_EndAddLabel(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static int OcaNetworkMediaPortDanteProxy_EndRemoveLabel(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static int OcaNetworkMediaPortDanteProxy_EndReplaceLabel(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static int OcaNetworkMediaPortDanteProxy_EndSetMuteState(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortDanteProxy_RemoveLabel(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortDanteProxy_ReplaceLabel(ushort p0, uint p1, global::OcaNative.OcaString* p2, global::OcaNative.OcaString* p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortDanteProxy_SetMuteState(ushort p0, uint p1, global::OcaNative.OcaMuteState p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_DeleteConnection(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_EndDeleteConnection(ushort p0, uint p1) => MelriRiaNative.MediaPort_EndDeleteConnection(p1);
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_EndSetIDAdvertised(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_EndSetMap(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_EndSetNetwork(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_EndSetSourceOrSink(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_SetIDAdvertised(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_SetNetwork(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNetworkMediaPortProxy_SetSourceOrSink(ushort p0, uint p1, global::OcaNative.OcaNetworkMediaSourceOrSink p2) { return OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetHysteresis(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetObservedProperties(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetOperator(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetPeriod(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetThreshold(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_EndSetTwoWay(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_SetHysteresis(ushort p0, uint p1, double p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_SetOperator(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_SetPeriod(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_SetThreshold(ushort p0, uint p1, double p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNumericObserverListProxy_SetTwoWay(ushort p0, uint p1, bool p2) { return (byte)OcaStatus.NotImplemented; }
        public static bool OcaOPathEquals(global::OcaNative.OcaOPath* p0, global::OcaNative.OcaOPath* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaPanBalanceProxy_EndSetMidpointGain(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPanBalanceProxy_EndSetPosition(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPanBalanceProxy_SetMidpointGain(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPanBalanceProxy_SetPosition(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaPanBalance_GetMidpointGainPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaPanBalance_GetPositionPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaPanBalance_SetMidpointGain(global::OcaNative.OcaPanBalance* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPanBalance_SetPosition(global::OcaNative.OcaPanBalance* p0, float p1) { return OcaStatus.NotImplemented; }
        public static void OcaPhysicalPositionConstructionParameters_Release(global::OcaNative.OcaPhysicalPositionConstructionParameters* p0) {  }
        /// <summary>
        /// Create returns null and ignores frequency, threshold and poll interval. The three
        /// getters then give 0 for any spec, and the equality test gives false for every pair.
        /// </summary>
        public static global::OcaNative.OcaPilotToneDetectorSpec* OcaPilotToneDetectorSpec_Create(float p0, float p1, uint p2) { return default(global::OcaNative.OcaPilotToneDetectorSpec*); }
        public static void OcaPilotToneDetectorSpec_Dispose(global::OcaNative.OcaPilotToneDetectorSpec* p0) {  }
        public static float OcaPilotToneDetectorSpec_get_Frequency(global::OcaNative.OcaPilotToneDetectorSpec* p0) { return default(float); }
        public static uint OcaPilotToneDetectorSpec_get_PollInterval(global::OcaNative.OcaPilotToneDetectorSpec* p0) { return default(uint); }
        public static float OcaPilotToneDetectorSpec_get_Threshold(global::OcaNative.OcaPilotToneDetectorSpec* p0) { return default(float); }
        public static bool OcaPilotToneDetectorSpec_op_Equal(global::OcaNative.OcaPilotToneDetectorSpec* p0, global::OcaNative.OcaPilotToneDetectorSpec* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaPolarityProxy_EndSetState(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPolarityProxy_SetState(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaPolarity_GetStatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaPolarity_SetState(global::OcaNative.OcaPolarity* p0, global::OcaNative.OcaPolarityState p1) { return OcaStatus.NotImplemented; }
        public static bool OcaPositionAndRotation_Equality(global::OcaNative.OcaPositionAndRotation* p0, global::OcaNative.OcaPositionAndRotation* p1) { return default(bool); }
        public static bool OcaPositionAndRotation_GreaterThan(global::OcaNative.OcaPositionAndRotation* p0, global::OcaNative.OcaPositionAndRotation* p1) { return default(bool); }
        public static bool OcaPositionAndRotation_LessThan(global::OcaNative.OcaPositionAndRotation* p0, global::OcaNative.OcaPositionAndRotation* p1) { return default(bool); }
        public static void OcaPositionAndRotation_Release(global::OcaNative.OcaPositionAndRotation* p0) {  }
        public static global::OcaNative.OcaStatus OcaPowerManagerProxyEndExchangePowerSupply(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPowerManagerProxyEndSetState(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPowerManagerProxyExchangePowerSupply(ushort p0, uint p1, uint p2, bool p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPowerManagerProxySetState(ushort p0, global::OcaNative.OcaPowerState p1) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Create ignores both indexes and returns null. DefLevel and PropertyIndex read 0 for any
        /// ID, and equality is false even for the same pointer.
        /// </summary>
        public static global::OcaNative.OcaPropertyID* OcaPropertyID_Create(ushort p0, ushort p1) { return default(global::OcaNative.OcaPropertyID*); }
        public static void OcaPropertyID_Dispose(global::OcaNative.OcaPropertyID* p0) {  }
        public static ushort OcaPropertyID_get_DefLevel(global::OcaNative.OcaPropertyID* p0) { return default(ushort); }
        public static ushort OcaPropertyID_get_PropertyIndex(global::OcaNative.OcaPropertyID* p0) { return default(ushort); }
        public static bool OcaPropertyID_op_Equal(global::OcaNative.OcaPropertyID* p0, global::OcaNative.OcaPropertyID* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaRamper_Control(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndControl(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetDuration(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetGoal(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetInterpolationLaw(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetRampedProperty(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetStartTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_EndSetTimeMode(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetDuration(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetGoal(ushort p0, uint p1, double p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetInterpolationLaw(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetRampedProperty(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetStartTime(ushort p0, uint p1, ulong p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaRamper_SetTimeMode(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Equality is false for any pair. Wrap returns p0 without storing the string p1, the
        /// length reads 0 and the value reads null, so every SDP string here looks empty.
        /// </summary>
        public static bool OcaSDPString_Equality(global::OcaNative.OcaSDPString* p0, global::OcaNative.OcaSDPString* p1) { return default(bool); }
        public static void OcaSDPString_Release(global::OcaNative.OcaSDPString* p0) {  }
        public static global::OcaNative.OcaSDPString* OcaSDPString_Wrap(global::OcaNative.OcaSDPString* p0, global::OcaNative.OcaString* p1) { return p0; }
        public static ushort OcaSDPString_length_get(global::OcaNative.OcaSDPString* p0) { return default(ushort); }
        public static global::OcaNative.OcaString* OcaSDPString_value_get(global::OcaNative.OcaSDPString* p0) { return default(global::OcaNative.OcaString*); }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetFrequency1(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetFrequency2(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetLevel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetSweepRepeat(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetSweepTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetSweepType(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndSetWaveform(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndStart(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_EndStop(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetFrequency1(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetFrequency2(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetLevel(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetSweepRepeat(ushort p0, uint p1, bool p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetSweepTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetSweepType(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_SetWaveform(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_Start(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGeneratorProxy_Stop(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetFrequency1PropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetFrequency2PropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetGeneratingPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetLevelPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetSweepRepeatPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetSweepTimePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetSweepTypePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSignalGenerator_GetWaveformPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetFrequency1(global::OcaNative.OcaSignalGenerator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetFrequency2(global::OcaNative.OcaSignalGenerator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetLevel(global::OcaNative.OcaSignalGenerator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetSweepRepeat(global::OcaNative.OcaSignalGenerator* p0, bool p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetSweepTime(global::OcaNative.OcaSignalGenerator* p0, float p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetSweepType(global::OcaNative.OcaSignalGenerator* p0, global::OcaNative.OcaSweepType p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSignalGenerator_SetWaveform(global::OcaNative.OcaSignalGenerator* p0, global::OcaNative.OcaWaveformType p1) { return OcaStatus.NotImplemented; }
        public static int OcaStringSensor_EndSetMaxLen(ushort p0, uint p1) { return (int)OcaStatus.NotImplemented; }
        public static int OcaStringSensor_SetMaxLen(ushort p0, uint p1, ushort p2) { return (int)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_DisableNotifications(ushort p0) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_EndAddSubscription(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_EndDisableNotifications(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_EndReEnableNotifications(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_ReEnableNotifications(ushort p0) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManagerProxy_RemoveSubscription(ushort p0, global::OcaNative.OcaEvent* p1, global::OcaNative.OcaMethod* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManager_DisableNotifications(global::OcaNative.OcaSubscriptionManager* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static void OcaSubscriptionManager_Dispose() {  }
        /// <summary>
        /// Returns a null root here instead of the subscription manager object.
        /// </summary>
        public static global::OcaNative.OcaRoot* OcaSubscriptionManager_GetInstance() { return default(global::OcaNative.OcaRoot*); }
        public static global::OcaNative.OcaStatus OcaSubscriptionManager_ReEnableNotifications(global::OcaNative.OcaSubscriptionManager* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaSubscriptionManager_RemoveSubscription(global::OcaNative.OcaSubscriptionManager* p0, ushort p1, global::OcaNative.OcaEvent* p2, global::OcaNative.OcaMethod* p3) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Returns false for every count, so setting the number of events never reports success
        /// here.
        /// </summary>
        public static bool OcaSubscriptionManager_SetNrEvents(global::OcaNative.OcaSubscriptionManager* p0, ushort p1) { return default(bool); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaSubscriptionManager_StatePropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static void OcaSummingPointConstructionParameters_Release(global::OcaNative.OcaSummingPointConstructionParameters* p0) {  }
        public static void OcaTimeSourceConstructionParameters_Release(global::OcaNative.OcaTimeSourceConstructionParameters* p0) {  }
        public static bool OcaTransferFunction_Equals(global::OcaNative.OcaTransferFunction* p0, global::OcaNative.OcaTransferFunction* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaUint64ActuatorProxy_EndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaUint64ActuatorProxy_SetSetting(ushort p0, uint p1, ulong p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaUint8ActuatorProxy_EndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaUint8ActuatorProxy_SetSetting(ushort p0, uint p1, byte p2) { return OcaStatus.NotImplemented; }
        public static void OcaVoltageSensorConstructionParameters_Release(global::OcaNative.OcaVoltageSensorConstructionParameters* p0) {  }
        /// <summary>
        /// Both Add overloads are empty, so the first operand keeps its value.
        /// </summary>
        public static void PTPSecondsAdd(global::OcaNative.OcaPTPSeconds* p0, ulong p1) {  }
        public static void PTPSecondsAdd(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) {  }
        /// <summary>
        /// Construct returns p0 without storing the count, and GetValue always gives 0. Increment
        /// and Decrement hand back p0 unchanged. For example, constructing with 5, incrementing and
        /// reading gives 0 here, not 6.
        /// </summary>
        public static global::OcaNative.OcaPTPSeconds* PTPSecondsConstruct(global::OcaNative.OcaPTPSeconds* p0, ulong p1) { return p0; }
        public static global::OcaNative.OcaPTPSeconds* PTPSecondsDecrement(global::OcaNative.OcaPTPSeconds* p0) { return p0; }
        public static bool PTPSecondsEquals(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) { return default(bool); }
        public static ulong PTPSecondsGetValue(global::OcaNative.OcaPTPSeconds* p0) { return default(ulong); }
        /// <summary>
        /// Greater, GreaterOrEqual, Less, LessOrEqual and Equals all return false for every pair.
        /// For numeric seconds exactly one of less, equal or greater holds, so here two equal
        /// values are not even less-or-equal.
        /// </summary>
        public static bool PTPSecondsGreater(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) { return default(bool); }
        public static bool PTPSecondsGreaterOrEqual(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) { return default(bool); }
        public static global::OcaNative.OcaPTPSeconds* PTPSecondsIncrement(global::OcaNative.OcaPTPSeconds* p0) { return p0; }
        public static bool PTPSecondsLess(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) { return default(bool); }
        public static bool PTPSecondsLessOrEqual(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) { return default(bool); }
        /// <summary>
        /// Both Subtract overloads are empty, so the first operand is unchanged.
        /// </summary>
        public static void PTPSecondsSubtract(global::OcaNative.OcaPTPSeconds* p0, ulong p1) {  }
        public static void PTPSecondsSubtract(global::OcaNative.OcaPTPSeconds* p0, global::OcaNative.OcaPTPSeconds* p1) {  }
        public static byte PhysicalPositionEndSetPositionAndRotation(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte PhysicalPositionEndSetPositionAndRotationFlags(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte PhysicalPositionSetPositionAndRotation(ushort p0, uint p1, global::OcaNative.OcaPositionAndRotation* p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte PhysicalPositionSetPositionAndRotationFlags(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetCurrentPatch(ushort p0, global::OcaNative.OcaLibVolIdentifier* p1) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Both setters have empty bodies, so the segment limits in the construction parameters are
        /// never written.
        /// </summary>
        public static void SetMaxNSegments(global::OcaNative.OcaDynamicsCurveConstructionParameters* p0, byte p1) {  }
        public static void SetMinNSegments(global::OcaNative.OcaDynamicsCurveConstructionParameters* p0, byte p1) {  }
        /// <summary>
        /// Empty body, so the first PTP time is left as it was.
        /// </summary>
        public static void SubtractTimePTP(global::OcaNative.OcaTimePTP* p0, global::OcaNative.OcaTimePTP* p1) {  }
        public static global::OcaNative.OcaStatus SwitchEndSetPosition(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchEndSetPositionEnabled(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchEndSetPositionEnableds(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchEndSetPositionName(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchEndSetPositionNames(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchSetPosition(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchSetPositionEnabled(ushort p0, uint p1, ushort p2, bool p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SwitchSetPositionName(ushort p0, uint p1, ushort p2, global::OcaNative.OcaString* p3) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Returns p0 without storing the state or the blob. TaskStatusEquals below gives false for
        /// any pair.
        /// </summary>
        public static global::OcaNative.OcaTaskStatus* TaskStatusConstruct(global::OcaNative.OcaTaskStatus* p0, global::OcaNative.OcaTaskState p1, global::OcaNative.OcaBlob* p2) { return p0; }
        public static bool TaskStatusEquals(global::OcaNative.OcaTaskStatus* p0, global::OcaNative.OcaTaskStatus* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus TemperatureActuatorEndSetTemperature(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus TemperatureActuatorSetTemperature(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Returns false for any pair, even one time compared with itself.
        /// </summary>
        public static bool TimePTPEquals(global::OcaNative.OcaTimePTP* p0, global::OcaNative.OcaTimePTP* p1) { return default(bool); }
        public static byte TimeSourceEndReset(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceEndSetParameters(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceEndSetProtocol(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceEndSetReferenceID(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceEndSetReferenceType(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceReset(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceSetParameters(ushort p0, uint p1, global::OcaNative.OcaSDPString* p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceSetProtocol(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceSetReferenceID(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte TimeSourceSetReferenceType(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Uint16ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Uint16ActuatorSetSetting(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Uint32ActuatorEndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Uint32ActuatorSetSetting(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static void @delete(void* p0) {  }
        public static void delete_vptr(void* p0, int p1) {  }
        public static void* @new(uint p0) { return (void*)NativeMemory.Alloc((long)p0); }
        public static void* new_vptr(int p0) { return (void*)NativeMemory.Alloc((long)p0); }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetDynamicGainCeiling(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetDynamicGainFloor(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetKneeParameter(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetNSegments(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetSlope(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveEndSetThreshold(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveSetDynamicGainCeiling(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveSetDynamicGainFloor(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaDynamicsCurveSetNSegments(ushort p0, uint p1, byte p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaEndSetDelayValue(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus ocaSetDelayValue(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        /// <summary>
        /// Get gives false for every index and size gives 0, so any boolean list reads as empty.
        /// </summary>
        public static bool ocabooleanvector_get(global::OcaNative.NativeBoolList* p0, ushort p1) { return default(bool); }
        public static ushort ocabooleanvector_size(global::OcaNative.NativeBoolList* p0) { return default(ushort); }
        /// <summary>
        /// Both setters are empty, so the position limits never reach the construction parameters.
        /// </summary>
        public static void ocaswitchconstructionparameters_set_MaxPosition(global::OcaNative.OcaSwitchConstructionParameters* p0, ushort p1) {  }
        public static void ocaswitchconstructionparameters_set_MinPosition(global::OcaNative.OcaSwitchConstructionParameters* p0, ushort p1) {  }
        public static uint OcaNetworkManagerObjectNumber { get { return default(uint); } }
    }
    public unsafe static partial class NativeModule
    {
        public static global::OcaNative.OcaEventID* GetIdentifyEventID() { return default(global::OcaNative.OcaEventID*); }
    }
    public unsafe partial struct OcaApplicationNetworkProxy
    {
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_Control(ushort p0, uint p1, global::OcaNative.OcaApplicationNetworkCommand p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_EndControl(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_EndSetLabel(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_EndSetServiceID(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_SetLabel(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaApplicationNetworkProxy_SetServiceID(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaApplicationNetworkServiceID
    {
        public static bool AreEqual(global::OcaNative.OcaApplicationNetworkServiceID* p0, global::OcaNative.OcaApplicationNetworkServiceID* p1) { return default(bool); }
        public static global::OcaNative.OcaApplicationNetworkServiceID* Construct(global::OcaNative.OcaApplicationNetworkServiceID* p0, global::OcaNative.OcaBlob* p1) { return p0; }
    }
    public unsafe static partial class OcaApplicationNetwork_Export
    {
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_ErrorCode_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_Label_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_Owner_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_ServiceID_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaApplicationNetwork_SetServiceID(global::OcaNative.OcaApplicationNetwork* p0, global::OcaNative.OcaApplicationNetworkServiceID* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_State_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaApplicationNetwork_SystemInterfaces_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
    }
    public unsafe static partial class OcaAudioLevelSensorProxy_Native
    {
        public static global::OcaNative.OcaStatus oca_audio_level_sensor_proxy_end_set_law(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus oca_audio_level_sensor_proxy_set_law(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaBase
    {
        public static uint OCA_OBJ_DEVICE_MANAGER { get { return default(uint); } }
        /// <summary>
        /// Every property descriptor getter here returns a null pointer rather than a descriptor.
        /// </summary>
        public static OcaPropertyDescriptor* OCA_DM_PROP_MODEL_GUID { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_SERIAL_NUMBER { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_MODEL_DESCRIPTION { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_DEVICE_NAME { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_OCA_VERSION { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_DEVICE_ROLE { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_USER_INVENTORY_CODE { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_ENABLED { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_STATE { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_BUSY { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_RESET_CAUSE { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_MESSAGE { get { return default(OcaPropertyDescriptor*); } }
        public static OcaPropertyDescriptor* OCA_DM_PROP_MANAGERS { get { return default(OcaPropertyDescriptor*); } }
    }
    public unsafe static partial class OcaBlock_Native
    {
        public static global::OcaNative.OcaStatus oca_block_apply_param_set(global::OcaNative.OcaBlock* p0, object p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus oca_block_delete_member(global::OcaNative.OcaBlock* p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus oca_block_delete_signal_path(global::OcaNative.OcaBlock* p0, ushort p1, bool p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* oca_block_get_members_property_descriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* oca_block_get_most_recent_param_set_identifier_property_descriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* oca_block_get_signal_paths_property_descriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* oca_block_get_type_property_descriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus oca_block_store_current_param_set_data(global::OcaNative.OcaBlock* p0, object p1, object p2, uint p3) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaBooleanActuatorProxy
    {
        public static global::OcaNative.OcaStatus EndSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetSetting(ushort p0, uint p1, bool p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaControlNetwork
    {
        public static global::OcaNative.OcaPropertyDescriptor* s_ProtocolPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
    }
    public unsafe partial struct OcaDelayProxy
    {
        public static global::OcaNative.OcaStatus EndSetDelayTime(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetDelayTime(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaFilterFIRProxyLibrary
    {
        public static byte EndSetCoefficients(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte EndSetSampleRate(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte SetSampleRate(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaFilterParametricProxyLibrary
    {
        public static byte EndSetFrequency(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte EndSetPassbandGain(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte EndSetQ(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte EndSetShape(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte SetFrequency(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte SetPassbandGain(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte SetQ(ushort p0, uint p1, float p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte SetShape(ushort p0, uint p1, object p2) { return (byte)OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaHostInterface
    {
        public static global::OcaNative.OcaEventID* OcaNumericObserverListEventHandler_ObservationsEventID() { return default(global::OcaNative.OcaEventID*); }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetHysteresis(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetObservedProperty(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetOperator(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetPeriod(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetThreshold(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_EndSetTwoWay(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetHysteresis(ushort p0, uint p1, double p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetObservedProperty(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetOperator(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetPeriod(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetThreshold(ushort p0, uint p1, double p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaNumericObserverProxy_SetTwoWay(ushort p0, uint p1, bool p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaLibNative
    {
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetCurrentXY(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetMember(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetMembers(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetPortsPerColumn(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetPortsPerRow(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetProxy(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_EndSetSize(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetCurrentXY(ushort p0, uint p1, ushort p2, ushort p3) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetMember(ushort p0, uint p1, ushort p2, ushort p3, uint p4) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetPortsPerColumn(ushort p0, uint p1, byte p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetPortsPerRow(ushort p0, uint p1, byte p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetProxy(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMatrix_SetSize(ushort p0, uint p1, ushort p2, ushort p3) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaLibrary_Export
    {
        public static global::OcaNative.OcaPropertyDescriptor* OcaLibrary_Access_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaLibrary_DataType_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaLibrary_DeleteVolume(void* p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaLibrary_ParamSet* OcaLibrary_ParamSet_Wrap(global::OcaNative.OcaLibrary_ParamSet* p0, uint p1, byte p2, global::OcaNative.OcaString* p3, void* p4, global::OcaNative.OcaLibAccess p5) { return p0; }
        public static global::OcaNative.OcaLibrary_Patch* OcaLibrary_Patch_Wrap(global::OcaNative.OcaLibrary_Patch* p0, uint p1, byte p2, global::OcaNative.OcaString* p3, void* p4, global::OcaNative.OcaLibAccess p5) { return p0; }
        public static global::OcaNative.OcaLibrary_Program* OcaLibrary_Program_Wrap(global::OcaNative.OcaLibrary_Program* p0, uint p1, byte p2, global::OcaNative.OcaString* p3, void* p4, global::OcaNative.OcaLibAccess p5) { return p0; }
        public static global::OcaNative.OcaStatus OcaLibrary_SetAccess(void* p0, global::OcaNative.OcaLibAccess p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaLibrary_Volumes_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
    }
    public unsafe static partial class OcaMediaClock3_Export
    {
        public static global::OcaNative.OcaPropertyDescriptor* OcaMediaClock3_Availability_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaMediaClock3_CurrentRate_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaMediaClock3_CurrentTimeSourceONo_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaMediaClock3_Offset_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaMediaClock3_SetAvailability(global::OcaNative.OcaMediaClock3* p0, global::OcaNative.OcaMediaClockAvailability p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3_SetCurrentRate(global::OcaNative.OcaMediaClock3* p0, global::OcaNative.OcaMediaClockRate* p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaMediaClock3_SetOffset(global::OcaNative.OcaMediaClock3* p0, ulong p1) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaMediaCoding
    {
        /// <summary>
        /// All three Construct overloads return p0 and write none of their other arguments.
        /// AreEqual is false for any pair, even one pointer passed twice.
        /// </summary>
        public static bool AreEqual(global::OcaNative.OcaMediaCoding* p0, global::OcaNative.OcaMediaCoding* p1) { return default(bool); }
        public static global::OcaNative.OcaMediaCoding* Construct(global::OcaNative.OcaMediaCoding* p0, global::OcaNative.OcaString* p1, uint p2) { return p0; }
        public static global::OcaNative.OcaMediaCoding* Construct(global::OcaNative.OcaMediaCoding* p0, ushort p1, uint p2) { return p0; }
        public static global::OcaNative.OcaMediaCoding* Construct(global::OcaNative.OcaMediaCoding* p0, global::OcaNative.OcaString* p1) { return p0; }
    }
    public unsafe partial struct OcaMediaConnection
    {
        /// <summary>
        /// Construct returns p0 without the flag, stream parameters or cast mode. AreEqual is false
        /// for any pair.
        /// </summary>
        public static bool AreEqual(global::OcaNative.OcaMediaConnection* p0, global::OcaNative.OcaMediaConnection* p1) { return default(bool); }
        public static global::OcaNative.OcaMediaConnection* Construct(global::OcaNative.OcaMediaConnection* p0, bool p1, global::OcaNative.OcaMediaStreamParameters* p2, global::OcaNative.OcaMediaStreamCastMode p3) { return p0; }
    }
    public unsafe partial struct OcaMediaConnectorStatus
    {
        /// <summary>
        /// Construct returns p0 without the IDs or state, and AreEqual gives false for any pair.
        /// </summary>
        public static bool AreEqual(global::OcaNative.OcaMediaConnectorStatus* p0, global::OcaNative.OcaMediaConnectorStatus* p1) { return default(bool); }
        public static global::OcaNative.OcaMediaConnectorStatus* Construct(global::OcaNative.OcaMediaConnectorStatus* p0, ushort p1, global::OcaNative.OcaMediaConnectorState p2, ushort p3) { return p0; }
    }
    public unsafe partial struct OcaMediaTransportNetwork
    {
        public static global::OcaNative.OcaStatus ControlConnector(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1, global::OcaNative.OcaMediaConnectorCommand p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus DeleteConnector(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetConnectorAlignmentGain(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetConnectorAlignmentLevel(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetConnectorCoding(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1, global::OcaNative.OcaMediaCoding* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetConnectorConnection(global::OcaNative.OcaMediaTransportNetwork* p0, ushort p1, global::OcaNative.OcaMediaConnection* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus SetPortName(global::OcaNative.OcaMediaTransportNetwork* p0, void* p1, global::OcaNative.OcaString* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* s_AlignmentGainPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_AlignmentLevelPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_MaxPinsPerConnectorPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_MaxPortsPerPinPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_MaxSinkConnectorsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_MaxSourceConnectorsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_PortsPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* s_ProtocolPropertyDescriptor() { return default(global::OcaNative.OcaPropertyDescriptor*); }
    }
    public unsafe static partial class OcaMessages
    {
        public static global::OcaNative.OcaEventID* Native_OcaNumericObserverEventHandler_get_ObservationEventID() { return default(global::OcaNative.OcaEventID*); }
        public static global::OcaNative.OcaStatus Native_OcaPowerSupplyProxy_EndSetState(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus Native_OcaPowerSupplyProxy_SetState(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaNetworkProxy
    {
        public static byte OcaNetwork_EndResetStatistics(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_EndSetIDAdvertised(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_EndSetSystemInterfaces(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_EndShutdown(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_EndStartup(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_ResetStatistics(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_SetIDAdvertised(ushort p0, uint p1, global::OcaNative.OcaString* p2) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_Shutdown(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
        public static byte OcaNetwork_Startup(ushort p0, uint p1) { return (byte)OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaNetworkSystemInterfaceDescriptor
    {
        /// <summary>
        /// Construct returns p0 without storing the blob or address. AreEqual is false for every
        /// pair, including one descriptor compared with itself.
        /// </summary>
        public static bool AreEqual(global::OcaNative.OcaNetworkSystemInterfaceDescriptor* p0, global::OcaNative.OcaNetworkSystemInterfaceDescriptor* p1) { return default(bool); }
        public static global::OcaNative.OcaNetworkSystemInterfaceDescriptor* Construct(global::OcaNative.OcaNetworkSystemInterfaceDescriptor* p0, global::OcaNative.OcaBlob* p1, global::OcaNative.OcaNetworkAddress* p2) { return p0; }
    }
    public unsafe static partial class OcaPhysicalPosition_Export
    {
        public static global::OcaNative.OcaPropertyDescriptor* OcaPhysicalPosition_PositionAndRotationFlags_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaPhysicalPosition_PositionAndRotation_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaPhysicalPosition_SetPositionAndRotation(global::OcaNative.OcaPhysicalPosition* p0, global::OcaNative.OcaPositionAndRotation* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaPhysicalPosition_SetPositionAndRotationFlags(global::OcaNative.OcaPhysicalPosition* p0, global::OcaNative.OcaPositionAndRotationFlags p1) { return OcaStatus.NotImplemented; }
    }
    public unsafe partial struct OcaRamperProxy
    {
        public unsafe static partial class Event
        {
            public static uint RampEndEventID { get { return default(uint); } }
        }
    }
    public unsafe partial struct OcaStreamConnectorProxy
    {
        public static global::OcaNative.OcaStatus OcaStreamConnector_DisconnectStreamAsync(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_EndDisconnectStreamAsync(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_EndSetIDAdvertisedAsync(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_EndSetOwnerNetworkAsync(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_EndSetSourceOrSinkAsync(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_SetIDAdvertisedAsync(ushort p0, uint p1, global::OcaNative.OcaStreamConnectorID* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_SetOwnerNetworkAsync(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamConnector_SetSourceOrSinkAsync(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaStreamNetworkProxy_Export
    {
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndResetStatistics(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetIDAdvertised(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetSignalChannelsSink(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetSignalChannelsSource(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetStreamConnectorsSink(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetStreamConnectorsSource(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_EndSetSystemInterfaces(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_ResetStatistics(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaStreamNetworkProxy_EXPORT_SetIDAdvertised(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class OcaTimeSource_Export
    {
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_Availability_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_Parameters_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_Protocol_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_ReferenceID_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_ReferenceType_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
        public static global::OcaNative.OcaStatus OcaTimeSource_Reset(global::OcaNative.OcaTimeSource* p0) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaTimeSource_SetParameters(global::OcaNative.OcaTimeSource* p0, global::OcaNative.OcaSDPString* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaTimeSource_SetProtocol(global::OcaNative.OcaTimeSource* p0, global::OcaNative.OcaTimeProtocol p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaTimeSource_SetReferenceID(global::OcaNative.OcaTimeSource* p0, global::OcaNative.OcaString* p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaTimeSource_SetReferenceType(global::OcaNative.OcaTimeSource* p0, global::OcaNative.OcaTimeReferenceType p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaPropertyDescriptor* OcaTimeSource_SyncStatus_Get() { return default(global::OcaNative.OcaPropertyDescriptor*); }
    }
    public unsafe static partial class ProxyInterop
    {
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurveEndSetSampleRate(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurveEndSetTransferFunction(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurveSetSampleRate(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterArbitraryCurveSetTransferFunction(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalEndSetFrequency(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalEndSetOrder(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalEndSetParameter(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalEndSetPassband(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalEndSetShape(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalSetFrequency(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalSetOrder(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalSetParameter(ushort p0, uint p1, float p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalSetPassband(ushort p0, uint p1, global::OcaNative.OcaFilterPassband p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaFilterClassicalSetShape(ushort p0, uint p1, global::OcaNative.OcaClassicalFilterShape p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class UnsafeNativeMethods
    {
        /// <summary>
        /// Both Construct functions in this class return p0 without writing their arguments, and
        /// the Equals functions return false for any pair.
        /// </summary>
        public static global::OcaNative.OcaBlockMember* OcaBlockMember_Construct(global::OcaNative.OcaBlockMember* p0, global::OcaNative.OcaObjectIdentification* p1, uint p2) { return p0; }
        public static bool OcaBlockMember_Equals(global::OcaNative.OcaBlockMember* p0, global::OcaNative.OcaBlockMember* p1) { return default(bool); }
        public static global::OcaNative.OcaStatus OcaBlockProxy_ApplyParamSet(ushort p0, uint p1, global::OcaNative.OcaLibVolIdentifier* p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_DeleteMember(ushort p0, uint p1, uint p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_DeleteSignalPath(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_EndApplyParamSet(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_EndDeleteMember(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_EndDeleteSignalPath(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_EndStoreCurrentParamSetData(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus OcaBlockProxy_StoreCurrentParamSetData(ushort p0, uint p1, global::OcaNative.OcaLibVolIdentifier* p2, global::OcaNative.OcaString* p3, uint p4) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaObjectIdentification* OcaObjectIdentification_Construct(global::OcaNative.OcaObjectIdentification* p0, uint p1, global::OcaNative.OcaClassIdentification* p2) { return p0; }
        public static bool OcaObjectIdentification_Equals(global::OcaNative.OcaObjectIdentification* p0, global::OcaNative.OcaObjectIdentification* p1) { return default(bool); }
        /// <summary>
        /// Construct returns p0 without storing the two ports, and Equals gives false even for the
        /// same signal path.
        /// </summary>
        public static global::OcaNative.OcaSignalPath* OcaSignalPath_Construct(global::OcaNative.OcaSignalPath* p0, global::OcaNative.OcaPort* p1, global::OcaNative.OcaPort* p2) { return p0; }
        public static bool OcaSignalPath_Equals(global::OcaNative.OcaSignalPath* p0, global::OcaNative.OcaSignalPath* p1) { return default(bool); }
        public static void @delete(void* p0) {  }
        public static void* @new(uint p0) { return (void*)NativeMemory.Alloc((long)p0); }
    }
    public unsafe static partial class cppinline
    {
        public static void @delete(global::OcaNative.OcaMediaStreamParameters* p0, int p1) {  }
        public static global::OcaNative.OcaMediaStreamParameters* enternew(int p0) { return default(global::OcaNative.OcaMediaStreamParameters*); }
        public static bool operator_eq_eq(void* p0, void* p1) { return default(bool); }
    }
    public unsafe static partial class cpplib
    {
        /// <summary>
        /// Returns p0 without reading the blob p1. The equality below gives false even for one
        /// pointer passed twice.
        /// </summary>
        public static global::OcaNative.OcaMediaStreamParameters* OcaMediaStreamParameters_new_1(global::OcaNative.OcaMediaStreamParameters* p0, global::OcaNative.OcaBlob* p1) { return p0; }
        public static bool OcaMediaStreamParameters_operator_eq_eq_1(global::OcaNative.OcaMediaStreamParameters* p0, global::OcaNative.OcaMediaStreamParameters* p1) { return default(bool); }
    }
    public unsafe static partial class external_methods
    {
        public static global::OcaNative.OcaStatus _endSetSetting(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
        public static global::OcaNative.OcaStatus _setSetting(ushort p0, uint p1, object p2) { return OcaStatus.NotImplemented; }
    }
    public unsafe static partial class native_Oca
    {
        public unsafe static partial class Agents
        {
            public unsafe static partial class Proxy
            {
                public static global::OcaNative.OcaStatus Delete_Citizen(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus Delete_Group(ushort p0, uint p1, ushort p2) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus End_Delete_Citizen(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus End_Delete_Group(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus End_Set_Actuator_Or_Sensor(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus End_Set_Enrollment(ushort p0, uint p1) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus Set_Actuator_Or_Sensor(ushort p0, uint p1, bool p2) { return OcaStatus.NotImplemented; }
                public static global::OcaNative.OcaStatus Set_Enrollment(ushort p0, uint p1, object p2, bool p3) { return OcaStatus.NotImplemented; }
            }
        }
        public unsafe static partial class Proxies
        {
            public unsafe static partial class Agents
            {
                public unsafe static partial class GrouperProxyEventHandler
                {
                    public static global::OcaNative.OcaEventID* StatusChangeEventID() { return default(global::OcaNative.OcaEventID*); }
                }
            }
        }
    }
}
