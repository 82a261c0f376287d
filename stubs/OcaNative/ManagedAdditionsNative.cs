// Stand-in for the native OCA library: the native types and functions behind the managed members
// that the Oca assembly lacked and that were added to it. Value types live in memory allocated
// here, laid out as the managed wrappers read
// them at fixed offsets:
//   OcaBlob / OcaString : 16 bytes, [+4] ushort byte count, [+8] byte* data (a string as UTF-8).
//   Native*List (any list): [+4] uint count, [+8] byte* elements (4 bytes each for ONo/float,
//                           8 for double and pointers, 1 for enums). NativeMatrixMembers: the same,
//                           with [+0] ushort size X, [+2] ushort size Y, ONos column by column.
//   Native*Map (any map):   [+4] uint count, [+8] entries of 16 bytes: [+0] uint key, [+8] value
//                           (a pointer, or a number held in the pointer-sized slot).
//   OcaRoot (any local object, e.g. an event handler): [+8] uint object number, [+12] byte lockable,
//                                                     [+16] OcaString* role.
// Functions that reach a device answer as a device that does not implement them.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace OcaNative
{
    /// <summary>
    /// Allocates the native values that the managed wrappers read through raw pointers, and reads
    /// them back at the offsets laid out above. Each byte buffer is a 16-byte header that points to
    /// a separate data block, and the two are freed together. Lists and maps keep a count at +4 and
    /// an element pointer at +8; a map grows by one 16-byte entry on each add through
    /// ReAllocHGlobal. The proxy functions do no work here and pass each call on to another class,
    /// while a proxy's async delegate keeps its callback alive through a GCHandle stored in its
    /// first slot until Detach frees it. Values that need 32-bit addresses come from Allocate32,
    /// which on a 64-bit process maps memory with mmap and never releases it. Many reads of other
    /// values return zero, null or empty results without looking at their argument.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct OcaClassID
    {
        public ushort FieldCount;
        public fixed ushort Fields[16];
    }
    /// <summary>
    /// Operational state of the local device manager (values as the managed OperationalState).
    /// </summary>
    public enum OcaDeviceManagerOperationalState : byte
    {
        Operational = 0,
        Initializing = 1,
        Updating = 2,
        ShuttingDown = 3,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperEnrollment
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaProtoSignalPath
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeOffset
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeOfDay
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkDanteFlow
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaConnection
    {
        private long data;
    }

    /// <summary>
    /// Called with the handle (and the caller's context) of a command whose response has arrived.
    /// </summary>
    public unsafe delegate void CommandCallbackDelegate(uint handle, void* context);

    public static unsafe class ManagedAdditionsNative
    {
        private const int ValueSize = 16;

        // ---- byte buffers (OcaBlob, OcaString) ----

        internal static void* CreateBuffer(byte* data, int count)
        {
            byte* native = (byte*)Marshal.AllocHGlobal(ValueSize);
            *(uint*)native = 0;
            *(ushort*)(native + 4) = (ushort)count;
            byte* copy = (byte*)Marshal.AllocHGlobal(Math.Max(count, 1));
            for (int i = 0; i < count; i++)
            {
                copy[i] = data[i];
            }
            *(byte**)(native + 8) = copy;
            return native;
        }

        internal static void DestroyBuffer(void* native)
        {
            if (null != native)
            {
                Marshal.FreeHGlobal((IntPtr)(*(byte**)((byte*)native + 8)));
                Marshal.FreeHGlobal((IntPtr)native);
            }
        }

        public static OcaBlob* OcaBlob_Create(byte* data, ushort size)
        {
            return (OcaBlob*)CreateBuffer(data, size);
        }

        public static void OcaBlob_Destroy(OcaBlob* native)
        {
            DestroyBuffer(native);
        }

        public static OcaString* OcaString_Create(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            fixed (byte* data = bytes)
            {
                return (OcaString*)CreateBuffer(data, bytes.Length);
            }
        }

        public static OcaString* OcaString_Copy(OcaString* value)
        {
            byte* native = (byte*)value;
            return (OcaString*)CreateBuffer(*(byte**)(native + 8), *(ushort*)(native + 4));
        }

        public static string OcaString_GetValue(OcaString* value)
        {
            string rvalue = null;
            if (null != value)
            {
                byte* native = (byte*)value;
                rvalue = Encoding.UTF8.GetString(*(byte**)(native + 8), *(ushort*)(native + 4));
            }
            return rvalue;
        }

        public static void OcaString_Destroy(OcaString* value)
        {
            DestroyBuffer(value);
        }

        // ---- local objects ----

        public static uint OcaRoot_GetObjectNumber(OcaRoot* native)
        {
            return null == native ? 0u : *(uint*)((byte*)native + 8);
        }

        public static bool OcaRoot_GetLockable(OcaRoot* native)
        {
            return null != native && 0 != *((byte*)native + 12);
        }

        public static OcaString* OcaRoot_GetRole(OcaRoot* native)
        {
            return null == native ? null : *(OcaString**)((byte*)native + 16);
        }

        public static void OcaRootConstructionParameters_Delete(OcaRootConstructionParameters* native)
        {
            Marshal.FreeHGlobal((IntPtr)native);
        }

        // ---- event handlers, proxies ----

        /// <summary>
        /// A local event handler object: OcaRoot layout, room for the handler's own state.
        /// </summary>
        public static void* EventHandler_Construct(uint objectNumber, bool lockable, OcaString* role)
        {
            byte* native = (byte*)Marshal.AllocHGlobal(128);
            for (int i = 0; i < 128; i++)
            {
                native[i] = 0;
            }
            *(uint*)(native + 8) = objectNumber;
            *(native + 12) = (byte)(lockable ? 1 : 0);
            *(OcaString**)(native + 16) = null == role ? null : OcaString_Copy(role);
            return native;
        }

        /// <summary>
        /// The async delegate of a proxy (the block ProxyNative.OcaRootProxy_Create hands out) holds,
        /// at [+0], a GCHandle of the callback that receives the proxy's responses.
        /// </summary>
        public static void OcaRootProxyAsyncDelegate_Attach(OcaRootProxyAsyncDelegate* asyncDelegate, CommandCallbackDelegate callback)
        {
            *(IntPtr*)asyncDelegate = GCHandle.ToIntPtr(GCHandle.Alloc(callback));
        }

        public static CommandCallbackDelegate OcaRootProxyAsyncDelegate_GetCallback(void* asyncDelegate)
        {
            return (null == asyncDelegate || IntPtr.Zero == *(IntPtr*)asyncDelegate) ? null : (CommandCallbackDelegate)GCHandle.FromIntPtr(*(IntPtr*)asyncDelegate).Target;
        }

        public static void OcaRootProxyAsyncDelegate_Detach(OcaRootProxyAsyncDelegate* asyncDelegate)
        {
            IntPtr handle = *(IntPtr*)asyncDelegate;
            *(IntPtr*)asyncDelegate = IntPtr.Zero;
            if (IntPtr.Zero != handle)
            {
                GCHandle.FromIntPtr(handle).Free();
            }
        }

        public static OcaStatus OcaRootProxy_SendCommandWithResponse(ushort sessionID, uint targetONo, ushort defLevel, ushort methodIndex, byte parameterCount, byte[] parameters,
            out byte responseParameterCount, out byte[] response)
        {
            return VendorFirmwareStandIn.OcaCommand(sessionID, targetONo, defLevel, methodIndex, parameters, out responseParameterCount, out response);
        }

        public static OcaStatus OcaRootProxy_BeginUnlock(ushort sessionID, uint targetONo, IAsyncDelegate* asyncDelegate, out uint handle)
        {
            return DeviceNetwork.Answer(sessionID, targetONo, () => DeviceNetwork.Lock(sessionID, targetONo, false), out handle);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetState(ushort sessionID, uint targetONo, out ushort state)
        {
            return ProxyNative.OcaDeviceManagerProxy_GetState(sessionID, targetONo, out state);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetModelGUID(ushort sessionID, uint targetONo, out OcaModelGUID* modelGUID)
        {
            return ProxyNative.OcaDeviceManagerProxy_GetModelGUID(sessionID, targetONo, out modelGUID);
        }

        public static OcaStatus OcaDeviceManagerProxy_SetResetKey(ushort sessionID, uint targetONo, byte[] key, OcaNetworkAddress* address)
        {
            return ProxyNative.OcaDeviceManagerProxy_SetResetKey(sessionID, targetONo, key, address);
        }

        public static OcaStatus OcaFirmwareManagerProxy_GetComponentVersions(ushort sessionID, uint targetONo, out NativeVersionList* componentVersions)
        {
            return ProxyNative.OcaFirmwareManagerProxy_GetComponentVersions(sessionID, targetONo, out componentVersions);
        }

        public static OcaStatus OcaSubscriptionManagerProxy_AddSubscription(ushort sessionID, uint targetONo, OcaEvent* ocaEvent, OcaMethod* subscriber, OcaBlob* context,
            byte deliveryMode, OcaNetworkAddress* destination)
        {
            return ProxyNative.OcaSubscriptionManagerProxy_AddSubscription(sessionID, targetONo, ocaEvent, subscriber, context, deliveryMode);
        }

        public static OcaStatus OcaNetworkProxy_GetSystemInterfaces(ushort sessionID, uint targetONo, out NativeNetworkSystemInterfaceList* systemInterfaces)
        {
            return NetworkConfiguratorStandIn.GetSystemInterfaces(sessionID, targetONo, out systemInterfaces);
        }

        public static OcaStatus OcaNetworkProxy_SetSystemInterfaces(ushort sessionID, uint targetONo, IntPtr[] systemInterfaces)
        {
            return NetworkConfiguratorStandIn.SetSystemInterfaces(sessionID, targetONo, systemInterfaces);
        }

        public static OcaStatus OcaMediaClockProxy_GetRate(ushort sessionID, uint targetONo, out OcaMediaClockRate* rate)
        {
            return MelriRiaNative.MediaClock_GetRate(sessionID, targetONo, out rate);
        }

        public static OcaStatus OcaMediaClockProxy_GetSupportedRates(ushort sessionID, uint targetONo, out NativeClockRateList* supportedRates)
        {
            return MelriRiaNative.MediaClock_GetSupportedRates(sessionID, targetONo, out supportedRates);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetConnections(ushort sessionID, uint targetONo, out NativeConnectionArray* connections)
        {
            return MelriRiaNative.MediaPort_GetConnections(sessionID, targetONo, out connections);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_BeginDeleteConnection(ushort sessionID, uint targetONo, ushort index, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return MelriRiaNative.MediaPort_BeginDeleteConnection(sessionID, targetONo, index, asyncDelegate, context, out handle);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetLabels(ushort sessionID, uint targetONo, out NativeStringList* labels)
        {
            return MelriRiaNative.MediaPort_GetLabels(sessionID, targetONo, out labels);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetEncodings(ushort sessionID, uint targetONo, out byte[] encodings)
        {
            return MelriRiaNative.MediaPort_GetEncodings(sessionID, targetONo, out encodings);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetSampleRate(ushort sessionID, uint targetONo, out float sampleRate)
        {
            return MelriRiaNative.MediaPort_GetSampleRate(sessionID, targetONo, out sampleRate);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetSourceOrSink(ushort sessionID, uint targetONo, out byte sourceOrSink)
        {
            return MelriRiaNative.MediaPort_GetSourceOrSink(sessionID, targetONo, out sourceOrSink);
        }

        public static OcaStatus OcaNetworkMediaPortDanteProxy_GetIDAdvertised(ushort sessionID, uint targetONo, out OcaNetworkMediaPortID* idAdvertised)
        {
            return MelriRiaNative.MediaPort_GetIDAdvertised(sessionID, targetONo, out idAdvertised);
        }

        public static OcaStatus OcaBlockProxy_GetMembersRecursive(ushort sessionID, uint targetONo, out NativeBlockMemberList* members)
        {
            return MelriRiaNative.BlockProxy_GetMembersRecursive(sessionID, targetONo, out members);
        }

        // ---- values no program reaches: answered as not implemented (null / zero) ----

        public static OcaPositionDescriptor* OcaPositionDescriptor_Create(byte coordinateSystem, ushort fieldFlags, float[] values) { return null; }
        public static byte OcaPositionDescriptor_GetCoordinateSystem(OcaPositionDescriptor* native) { return 0; }
        public static ushort OcaPositionDescriptor_GetFieldFlags(OcaPositionDescriptor* native) { return 0; }
        public static float[] OcaPositionDescriptor_GetValues(OcaPositionDescriptor* native) { return new float[0]; }
        public static byte OcaTaskStatus_GetState(OcaTaskStatus* native) { return 0; }
        public static OcaBlob* OcaTaskStatus_GetParameter(OcaTaskStatus* native) { return null; }
        public static OcaTransferFunction* OcaTransferFunction_Create(float[] frequency, float[] amplitude, float[] phase) { return null; }
        public static bool OcaMediaConnection_GetSecure(OcaMediaConnection* native) { return false; }
        public static OcaMediaStreamParameters* OcaMediaConnection_GetStreamParameters(OcaMediaConnection* native) { return null; }
        public static byte OcaMediaConnection_GetStreamCastMode(OcaMediaConnection* native) { return 0; }
        public static ushort OcaMediaConnectorStatus_GetConnectorId(OcaMediaConnectorStatus* native) { return 0; }
        public static byte OcaMediaConnectorStatus_GetState(OcaMediaConnectorStatus* native) { return 0; }
        public static ushort OcaMediaConnectorStatus_GetErrorCode(OcaMediaConnectorStatus* native) { return 0; }
        public static byte[] OcaOrganizationID_GetValue(OcaOrganizationID* native, ushort length) { return new byte[length]; }
        public static OcaOrganizationID* OcaOrganizationID_Create(byte[] value) { return null; }
        public static void OcaOrganizationID_Destroy(OcaOrganizationID* native) { }
        public static ushort OcaNetworkDanteFlow_GetFlowId(OcaNetworkDanteFlow* native) { return HostInterfaceNative.DanteFlow_Get(native).FlowId; }
        public static uint[] OcaNetworkDanteFlow_GetMediaPorts(OcaNetworkDanteFlow* native) { return HostInterfaceNative.DanteFlow_Get(native).MediaPorts; }
        public static ushort OcaMediaSourceConnector_GetIDInternal(OcaMediaSourceConnector* native) { return 0; }
        public static OcaString* OcaMediaSourceConnector_GetIDExternal(OcaMediaSourceConnector* native) { return null; }
        public static OcaMediaConnection* OcaMediaSourceConnector_GetConnection(OcaMediaSourceConnector* native) { return null; }
        public static OcaMediaCoding* OcaMediaSourceConnector_GetCoding(OcaMediaSourceConnector* native) { return null; }
        public static ushort OcaMediaSourceConnector_GetPinCount(OcaMediaSourceConnector* native) { return 0; }
        public static float OcaMediaSourceConnector_GetAlignmentLevel(OcaMediaSourceConnector* native) { return 0f; }
        public static void OcaMediaSourceConnector_Destroy(OcaMediaSourceConnector* native) { }
        public static ushort OcaMediaSinkConnector_GetIDInternal(OcaMediaSinkConnector* native) { return 0; }
        public static OcaString* OcaMediaSinkConnector_GetIDExternal(OcaMediaSinkConnector* native) { return null; }
        public static OcaMediaConnection* OcaMediaSinkConnector_GetConnection(OcaMediaSinkConnector* native) { return null; }
        public static OcaMediaCoding* OcaMediaSinkConnector_GetCoding(OcaMediaSinkConnector* native) { return null; }
        public static ushort OcaMediaSinkConnector_GetPinCount(OcaMediaSinkConnector* native) { return 0; }
        public static float OcaMediaSinkConnector_GetAlignmentLevel(OcaMediaSinkConnector* native) { return 0f; }
        public static float OcaMediaSinkConnector_GetAlignmentGain(OcaMediaSinkConnector* native) { return 0f; }
        public static void OcaMediaSinkConnector_Destroy(OcaMediaSinkConnector* native) { }
        public static void OcaMediaSourceConnector_GetChannelPinMap(OcaMediaSourceConnector* native, out ushort[] pins, out byte[] modes, out ushort[] indexes) { pins = new ushort[0]; modes = new byte[0]; indexes = new ushort[0]; }
        public static OcaMediaSourceConnector* OcaMediaSourceConnector_Create(ushort idInternal, OcaString* idExternal, OcaMediaConnection* connection, OcaMediaCoding* coding, ushort pinCount, ushort[] pins, byte[] modes, ushort[] indexes, float alignmentLevel) { return null; }
        public static void OcaMediaSinkConnector_GetChannelPinMap(OcaMediaSinkConnector* native, out ushort[] pins, out byte[] modes, out ushort[] indexes) { pins = new ushort[0]; modes = new byte[0]; indexes = new ushort[0]; }
        public static OcaMediaSinkConnector* OcaMediaSinkConnector_Create(ushort idInternal, OcaString* idExternal, OcaMediaConnection* connection, OcaMediaCoding* coding, ushort pinCount, ushort[] pins, byte[] modes, ushort[] indexes, float alignmentLevel, float alignmentGain) { return null; }

        // ---- memory below 4 GB: some wrappers read native pointers as 32-bit values ----

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

        /// <summary>
        /// Memory whose address fits in 32 bits (Linux MAP_32BIT; on a 32-bit process any address
        /// does). Never freed: the wrappers that read 32-bit addresses hold small, long-lived values.
        /// </summary>
        public static byte* Allocate32(int size)
        {
            byte* memory;
            if (IntPtr.Size == 4)
            {
                memory = (byte*)Marshal.AllocHGlobal(size);
            }
            else
            {
                // PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT
                IntPtr mapped = mmap(IntPtr.Zero, (UIntPtr)(uint)Math.Max(size, 1), 0x3, 0x2 | 0x20 | 0x40, -1, IntPtr.Zero);
                if (mapped == new IntPtr(-1))
                {
                    throw new OutOfMemoryException("mmap MAP_32BIT failed");
                }
                memory = (byte*)mapped;
            }
            return memory;
        }

        public static OcaBitstring* OcaBitstring_Create(ushort nrBits, byte[] bitstring)
        {
            byte* native = Allocate32(16);
            byte* bytes = Allocate32(bitstring.Length);
            for (int i = 0; i < bitstring.Length; i++)
            {
                bytes[i] = bitstring[i];
            }
            *(ushort*)(native + 4) = nrBits;
            *(int*)(native + 8) = (int)(long)bytes;
            *(int*)(native + 12) = bitstring.Length;
            return (OcaBitstring*)native;
        }

        // ---- field reads of values no program reaches: answered as not implemented (zero / null) ----
        public static OcaBlob* OcaApplicationNetworkServiceID_get_Value(OcaApplicationNetworkServiceID* native) { return null; }
        public static OcaBlob* OcaLibVolData_Program_get_ProgramContent(void* native) { return null; }
        public static OcaBlob* OcaMediaStreamParameters_get_Value(OcaMediaStreamParameters* native) { return null; }
        public static ushort OcaMediaCoding_get_CodingSchemeID(OcaMediaCoding* native) { return 0; }
        public static OcaBlob* OcaNetworkSystemInterfaceDescriptor_get_SystemInterfaceParameters(OcaNetworkSystemInterfaceDescriptor* native) { return null; }
        public static OcaNetworkAddress* OcaNetworkSystemInterfaceDescriptor_get_MyNetworkAddress(OcaNetworkSystemInterfaceDescriptor* native) { return null; }
        public static OcaPTPSeconds* OcaTimePTP_get_Seconds(OcaTimePTP* native) { return null; }
        public static OcaString* OcaMediaCoding_get_CodecParameters(OcaMediaCoding* native) { return null; }
        public static void OcaTimePTP_get_DateTimeLocal(OcaTimePTP* native, out ushort year, out byte month, out byte day, out byte hour, out byte minute, out byte second, out uint nanoSeconds)
        {
            year = 1970; month = 1; day = 1; hour = 0; minute = 0; second = 0; nanoSeconds = 0;
        }
        public static bool OcaTimePTP_get_Negative(OcaTimePTP* native) { return default(bool); }
        public static float OcaCurrentSensorConstructionParameters_get_MaxReading(OcaCurrentSensorConstructionParameters* native) { return default(float); }
        public static float OcaCurrentSensorConstructionParameters_get_MinReading(OcaCurrentSensorConstructionParameters* native) { return default(float); }
        public static float OcaImpedance_get_Magnitude(OcaImpedance* native) { return default(float); }
        public static float OcaImpedance_get_Phase(OcaImpedance* native) { return default(float); }
        public static float OcaVoltageSensorConstructionParameters_get_MaxReading(OcaVoltageSensorConstructionParameters* native) { return default(float); }
        public static float OcaVoltageSensorConstructionParameters_get_MinReading(OcaVoltageSensorConstructionParameters* native) { return default(float); }
        public static uint OcaGlobalBlockTypeIdentifier_get_ID(OcaGlobalBlockTypeIdentifier* native) { return default(uint); }
        public static uint OcaLibraryIdentifier_get_ONo(void* native) { return default(uint); }
        public static uint OcaMediaCoding_get_ClockONo(OcaMediaCoding* native) { return default(uint); }
        public static uint OcaTimePTP_get_NanoSeconds(OcaTimePTP* native) { return default(uint); }
        public static ulong OcaPTPSeconds_get_Seconds(OcaPTPSeconds* native) { return default(ulong); }

        // ---- native lists and maps (layout at the top of this file) ----

        public static uint NativeList_Count(void* list) { return null == list ? 0u : *(uint*)((byte*)list + 4); }
        private static byte* NativeList_Items(void* list) { return *(byte**)((byte*)list + 8); }
        public static uint NativeList_GetUInt32(void* list, uint index) { return ((uint*)NativeList_Items(list))[index]; }
        public static float NativeList_GetSingle(void* list, uint index) { return ((float*)NativeList_Items(list))[index]; }
        public static double NativeList_GetDouble(void* list, uint index) { return ((double*)NativeList_Items(list))[index]; }
        public static byte NativeList_GetByte(void* list, uint index) { return NativeList_Items(list)[index]; }
        public static void* NativeList_GetItem(void* list, uint index) { return ((void**)NativeList_Items(list))[index]; }
        public static ushort NativeMatrix_SizeX(void* matrix) { return null == matrix ? (ushort)0 : *(ushort*)matrix; }
        public static ushort NativeMatrix_SizeY(void* matrix) { return null == matrix ? (ushort)0 : *(ushort*)((byte*)matrix + 2); }

        public static uint NativeMap_Count(void* map) { return null == map ? 0u : *(uint*)((byte*)map + 4); }
        public static uint NativeMap_GetKey(void* map, uint index) { return *(uint*)(*(byte**)((byte*)map + 8) + index * 16); }
        public static void* NativeMap_GetValue(void* map, uint index) { return *(void**)(*(byte**)((byte*)map + 8) + index * 16 + 8); }

        public static void NativeMap_Clear(void* map)
        {
            byte** entries = (byte**)((byte*)map + 8);
            if (null != *entries)
            {
                Marshal.FreeHGlobal((IntPtr)(*entries));
            }
            *entries = null;
            *(uint*)((byte*)map + 4) = 0;
        }

        public static void NativeMap_Add(void* map, uint key, void* value)
        {
            uint count = NativeMap_Count(map);
            byte** entries = (byte**)((byte*)map + 8);
            IntPtr grown = null == *entries ? Marshal.AllocHGlobal(16) : Marshal.ReAllocHGlobal((IntPtr)(*entries), (IntPtr)((count + 1) * 16));
            *entries = (byte*)grown;
            *(uint*)(*entries + count * 16) = key;
            *(void**)(*entries + count * 16 + 8) = value;
            *(uint*)((byte*)map + 4) = count + 1;
        }

        // ---- construction-parameter fields no program reaches: answered as not implemented ----
        public static byte OcaTimeSourceConstructionParameters_get_Availability(OcaRootConstructionParameters* native) { return default(byte); }
        public static void OcaTimeSourceConstructionParameters_set_Availability(OcaRootConstructionParameters* native, byte value) { }
        public static byte OcaTimeSourceConstructionParameters_get_Protocol(OcaRootConstructionParameters* native) { return default(byte); }
        public static void OcaTimeSourceConstructionParameters_set_Protocol(OcaRootConstructionParameters* native, byte value) { }
        public static OcaSDPString* OcaTimeSourceConstructionParameters_get_Parameters(OcaRootConstructionParameters* native) { return null; }
        public static void OcaTimeSourceConstructionParameters_set_Parameters(OcaRootConstructionParameters* native, OcaSDPString* value) { }
        public static byte OcaTimeSourceConstructionParameters_get_ReferenceType(OcaRootConstructionParameters* native) { return default(byte); }
        public static void OcaTimeSourceConstructionParameters_set_ReferenceType(OcaRootConstructionParameters* native, byte value) { }
        public static OcaString* OcaTimeSourceConstructionParameters_get_ReferenceID(OcaRootConstructionParameters* native) { return null; }
        public static void OcaTimeSourceConstructionParameters_set_ReferenceID(OcaRootConstructionParameters* native, OcaString* value) { }
        public static byte OcaTimeSourceConstructionParameters_get_SyncStatus(OcaRootConstructionParameters* native) { return default(byte); }
        public static void OcaTimeSourceConstructionParameters_set_SyncStatus(OcaRootConstructionParameters* native, byte value) { }
        public static OcaPositionAndRotation* OcaPhysicalPositionConstructionParameters_get_PositionAndRotation(OcaRootConstructionParameters* native) { return null; }
        public static void OcaPhysicalPositionConstructionParameters_set_PositionAndRotation(OcaRootConstructionParameters* native, OcaPositionAndRotation* value) { }
        public static OcaPositionAndRotation* OcaPhysicalPositionConstructionParameters_get_MinPositionAndRotation(OcaRootConstructionParameters* native) { return null; }
        public static void OcaPhysicalPositionConstructionParameters_set_MinPositionAndRotation(OcaRootConstructionParameters* native, OcaPositionAndRotation* value) { }
        public static OcaPositionAndRotation* OcaPhysicalPositionConstructionParameters_get_MaxPositionAndRotation(OcaRootConstructionParameters* native) { return null; }
        public static void OcaPhysicalPositionConstructionParameters_set_MaxPositionAndRotation(OcaRootConstructionParameters* native, OcaPositionAndRotation* value) { }
        public static ushort OcaPhysicalPositionConstructionParameters_get_PositionAndRotationFlags(OcaRootConstructionParameters* native) { return default(ushort); }
        public static void OcaPhysicalPositionConstructionParameters_set_PositionAndRotationFlags(OcaRootConstructionParameters* native, ushort value) { }
        public static byte OcaApplicationNetworkConstructionParameters_get_State(OcaRootConstructionParameters* native) { return default(byte); }
        public static void OcaApplicationNetworkConstructionParameters_set_State(OcaRootConstructionParameters* native, byte value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_DefaultAlignmentLevel(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_DefaultAlignmentLevel(OcaRootConstructionParameters* native, float value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_MinAlignmentLevel(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_MinAlignmentLevel(OcaRootConstructionParameters* native, float value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_MaxAlignmentLevel(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_MaxAlignmentLevel(OcaRootConstructionParameters* native, float value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_DefaultAlignmentGain(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_DefaultAlignmentGain(OcaRootConstructionParameters* native, float value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_MinAlignmentGain(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_MinAlignmentGain(OcaRootConstructionParameters* native, float value) { }
        public static float OcaMediaTransportNetworkConstructionParameters_get_MaxAlignmentGain(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaMediaTransportNetworkConstructionParameters_set_MaxAlignmentGain(OcaRootConstructionParameters* native, float value) { }
        public static float OcaGainSensorConstructionParameters_get_MinReading(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaGainSensorConstructionParameters_set_MinReading(OcaRootConstructionParameters* native, float value) { }
        public static float OcaGainSensorConstructionParameters_get_MaxReading(OcaRootConstructionParameters* native) { return default(float); }
        public static void OcaGainSensorConstructionParameters_set_MaxReading(OcaRootConstructionParameters* native, float value) { }
        public static OcaImpedance* OcaImpedanceSensorConstructionParameters_get_MinReading(OcaRootConstructionParameters* native) { return null; }
        public static void OcaImpedanceSensorConstructionParameters_set_MinReading(OcaRootConstructionParameters* native, OcaImpedance* value) { }
        public static OcaImpedance* OcaImpedanceSensorConstructionParameters_get_MaxReading(OcaRootConstructionParameters* native) { return null; }
        public static void OcaImpedanceSensorConstructionParameters_set_MaxReading(OcaRootConstructionParameters* native, OcaImpedance* value) { }

        // ---- list fields of construction parameters no program reaches: answered as not implemented ----
        public static void NativeFloat32List_Set(void* list, float[] values) { }
        public static void NativeStringList_Set(void* list, string[] values) { }
        public static void NativeBoolList_Set(void* list, bool[] values) { }
        public static void OcaMediaClockConstructionParameters_SetRatesSupported(OcaRootConstructionParameters* native, IntPtr[] rates) { }
        public static OcaPositionAndRotation* OcaPositionAndRotation_Create(float[] values) { return null; }
        public static float[] OcaPositionAndRotation_GetValues(OcaPositionAndRotation* native) { return new float[0]; }
        public static void NativeNetworkSystemInterfaceList_Set(NativeNetworkSystemInterfaceList* list, IntPtr[] interfaces) { }
        public static void* OcaLibVolType_Create(byte value) { byte* native = Allocate32(1); *native = value; return native; }
        public static byte OcaLibraryIdentifier_get_LibVolType(void* native) { return 0; }
        public static uint OcaObjectSearchResult_get_ONo(OcaObjectSearchResult* native) { return 0; }
        public static OcaClassIdentification* OcaObjectSearchResult_get_ClassIdentification(OcaObjectSearchResult* native) { return null; }
        public static string[] OcaObjectSearchResult_get_ContainerPath(OcaObjectSearchResult* native) { return new string[0]; }
        public static OcaString* OcaObjectSearchResult_get_Role(OcaObjectSearchResult* native) { return null; }
        public static OcaString* OcaObjectSearchResult_get_Label(OcaObjectSearchResult* native) { return null; }
        public static OcaOrganizationID* OcaGlobalBlockTypeIdentifier_get_Authority(OcaGlobalBlockTypeIdentifier* native) { return null; }
        /// <summary>
        /// A port ID: [+0] byte mode, [+2] ushort index.
        /// </summary>
        public static void* OcaPortID_Create(byte mode, ushort index) { byte* native = Allocate32(4); native[0] = mode; *(ushort*)(native + 2) = index; return native; }
        /// <summary>
        /// An empty (zeroed) model GUID in low memory: Oca reads its codes through 32-bit addresses.
        /// </summary>
        public static OcaModelGUID* OcaModelGUID_Create()
        {
            byte* native = Allocate32(sizeof(OcaModelGUID));
            for (int i = 0; i < sizeof(OcaModelGUID); i++)
            {
                native[i] = 0;
            }
            return (OcaModelGUID*)native;
        }
        public static void* OcaProtoPortID_Create(ushort value) { byte* native = Allocate32(2); *(ushort*)native = value; return native; }
        public static OcaClassID* OcaClassIdentification_get_ClassID(OcaClassIdentification* native) { return MelriRiaNative.ClassIdentification_GetClassID(native); }
        public static ushort OcaClassIdentification_get_ClassVersion(OcaClassIdentification* native) { return 0; }
    }
}
