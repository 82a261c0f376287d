// Stand-in for the native OCA stack's controller side: the functions the proxies call
// to reach a device (lock, the device manager's reads and writes, firmware component versions, subscriptions),
// the asynchronous answer path back to the proxies (ResponseReceived), the registry of local objects that
// receive notifications, and the native value types those calls hand out (versions, model GUIDs). Each call works
// on the simulated device of its session (DeviceNetwork).
using System;
using System.Linq;

namespace OcaNative
{
    public static unsafe partial class ProxyNative
    {
        // ---------------------------------------------------------------------------------------------------
        // OcaRootProxy: the native async delegate that brings the answers of (session, object) back to the proxy.

        public static OcaRootProxyAsyncDelegate* OcaRootProxy_Create(ushort sessionID, uint targetONo, CommandCallbackDelegate callback)
        {
            return (OcaRootProxyAsyncDelegate*)(void*)DeviceNetwork.RegisterProxy(sessionID, targetONo, callback);
        }

        public static void OcaRootProxy_Destroy(OcaRootProxyAsyncDelegate* asyncDelegate)
        {
            DeviceNetwork.UnregisterProxy((IntPtr)asyncDelegate);
        }

        // ---------------------------------------------------------------------------------------------------
        // Local objects (OcaBlock.AddObject / RemoveObject): the event handlers notifications are sent to.

        public static void LocalObject_Add(uint objectNumber, object managed)
        {
            DeviceNetwork.AddLocalObject(objectNumber, managed);
        }

        public static void LocalObject_Remove(uint objectNumber)
        {
            DeviceNetwork.RemoveLocalObject(objectNumber);
        }

        // ---------------------------------------------------------------------------------------------------
        // OcaDeviceManagerProxy reads

        public static OcaStatus OcaDeviceManagerProxy_GetState(ushort sessionID, uint targetONo, out ushort state)
        {
            return DeviceNetwork.Read(sessionID, targetONo, "State", out state);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetEnabled(ushort sessionID, uint targetONo, out bool enabled)
        {
            return DeviceNetwork.Read(sessionID, targetONo, "Enabled", out enabled);
        }

        private static OcaStatus ReadString(ushort sessionID, uint targetONo, string name, out OcaString* value)
        {
            string text;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, name, out text);
            value = (OcaStatus.OK == status) ? ManagedAdditionsNative.OcaString_Create(text) : null;
            return status;
        }

        public static OcaStatus OcaDeviceManagerProxy_GetDeviceName(ushort sessionID, uint targetONo, out OcaString* deviceName)
        {
            return ReadString(sessionID, targetONo, "DeviceName", out deviceName);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetDeviceRole(ushort sessionID, uint targetONo, out OcaString* role)
        {
            return ReadString(sessionID, targetONo, "DeviceRole", out role);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetUserInventoryCode(ushort sessionID, uint targetONo, out OcaString* code)
        {
            return ReadString(sessionID, targetONo, "UserInventoryCode", out code);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetSerialNumber(ushort sessionID, uint targetONo, out OcaString* serialNumber)
        {
            return ReadString(sessionID, targetONo, "SerialNumber", out serialNumber);
        }

        public static OcaStatus OcaDeviceManagerProxy_GetMessage(ushort sessionID, uint targetONo, out OcaString* message)
        {
            return ReadString(sessionID, targetONo, "Message", out message);
        }

        /// <summary>The device's model GUID as a native OcaModelGUID the caller's wrapper owns.</summary>
        public static OcaStatus OcaDeviceManagerProxy_GetModelGUID(ushort sessionID, uint targetONo, out OcaModelGUID* modelGUID)
        {
            modelGUID = null;
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            if (null == device.Object(targetONo))
            {
                return OcaStatus.BadONo;
            }
            modelGUID = ModelGuid_Create(device.ModelGuid);
            return OcaStatus.OK;
        }

        /// <summary>
        /// The reset key and the address reset messages come from; the answer (EndSetResetKey) comes back
        /// asynchronously.
        /// </summary>
        public static OcaStatus OcaDeviceManagerProxy_SetResetKey(ushort sessionID, uint targetONo, byte[] key, OcaNetworkAddress* address)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            // The address is an OCP.1 network address: host (u16 length, UTF-8) and port (u16), big-endian.
            byte[] value = Module1.BlobBytes((null == address) ? null : &address->Value);
            if (null == key || 16 != key.Length || value.Length < 4 || value.Length < 4 + ((value[0] << 8) | value[1]))
            {
                return OcaStatus.ParameterError;
            }
            int hostLength = (value[0] << 8) | value[1];
            device.ResetKey = (byte[])key.Clone();
            device.ResetPort = (ushort)((value[2 + hostLength] << 8) | value[3 + hostLength]);
            return OcaStatus.OK;
        }

        /// <summary>A reset message with the key (the UDP message the stack sends to the reset port).</summary>
        public static bool OcaDeviceManager_SendResetMessage(ushort sessionID, ushort port, byte[] key)
        {
            return DeviceNetwork.ResetMessage(sessionID, port, key);
        }

        // ---------------------------------------------------------------------------------------------------
        // OcaFirmwareManagerProxy

        /// <summary>The firmware component versions as a native version list (begin at +4, end at +8).</summary>
        public static OcaStatus OcaFirmwareManagerProxy_GetComponentVersions(ushort sessionID, uint targetONo, out NativeVersionList* versions)
        {
            versions = null;
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            if (null == device.Object(targetONo))
            {
                return OcaStatus.BadONo;
            }
            OcaVersion*[] items = new OcaVersion*[device.ComponentVersions.Count];
            int index = 0;
            foreach (System.Collections.Generic.KeyValuePair<ushort, string> component in device.ComponentVersions)
            {
                items[index++] = Version_Create(component.Value, component.Key);
            }
            versions = VersionList_Create(items);
            return OcaStatus.OK;
        }

        // ---------------------------------------------------------------------------------------------------
        // OcaSubscriptionManagerProxy

        public static OcaStatus OcaSubscriptionManagerProxy_AddSubscription(ushort sessionID, uint targetONo, uint emitterONo, ushort eventDefLevel, ushort eventIndex, uint subscriberONo, ushort methodDefLevel, ushort methodIndex, byte[] context, byte deliveryMode)
        {
            return DeviceNetwork.AddSubscription(new SimulatedSubscription
            {
                SessionID = sessionID,
                EmitterONo = emitterONo,
                EventDefLevel = eventDefLevel,
                EventIndex = eventIndex,
                SubscriberONo = subscriberONo,
                MethodDefLevel = methodDefLevel,
                MethodIndex = methodIndex,
                Context = (null == context) ? new byte[0] : (byte[])context.Clone()
            });
        }

        /// <summary>The same, with the event (emitter at +4, event ID at +8) and method (object at +4, method ID at +8) as native values.</summary>
        public static OcaStatus OcaSubscriptionManagerProxy_AddSubscription(ushort sessionID, uint targetONo, OcaEvent* ocaEvent, OcaMethod* subscriber, OcaBlob* context, byte deliveryMode)
        {
            byte* e = (byte*)ocaEvent;
            byte* m = (byte*)subscriber;
            OcaEventID* eventID = (OcaEventID*)(e + 8);
            return OcaSubscriptionManagerProxy_AddSubscription(sessionID, targetONo, *(uint*)(e + 4), (ushort)eventID->m_defLevel, (ushort)eventID->m_eventIndex,
                *(uint*)(m + 4), *(ushort*)(m + 8 + 4), *(ushort*)(m + 8 + 6), Module1.BlobBytes(context), deliveryMode);
        }

        public static OcaStatus OcaSubscriptionManagerProxy_RemoveSubscription(ushort sessionID, uint targetONo, uint emitterONo, ushort eventDefLevel, ushort eventIndex, uint subscriberONo, ushort methodDefLevel, ushort methodIndex)
        {
            return DeviceNetwork.RemoveSubscription(sessionID, emitterONo, eventDefLevel, eventIndex, subscriberONo, methodDefLevel, methodIndex);
        }

        // ---------------------------------------------------------------------------------------------------
        // Native value types handed out above

        /// <summary>An OcaVersion record: major at +4, minor at +8, build at +12, component at +16.</summary>
        public static OcaVersion* Version_Create(string version, ushort component)
        {
            uint[] parts = version.Split('.').Select(p => uint.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).Concat(new uint[3]).Take(3).ToArray();
            OcaVersion* native = (OcaVersion*)NativeMemory.Alloc(20);
            return NativeMethods.ConstructVersion(native, parts[0], parts[1], parts[2], (OcaComponent)component);
        }

        public static NativeVersionList* VersionList_Create(OcaVersion*[] items)
        {
            byte* list = (byte*)NativeMemory.Alloc(12);
            byte* elements = (byte*)NativeMemory.Alloc(20 * Math.Max(1, items.Length));
            for (int i = 0; i < items.Length; i++)
            {
                Buffer.MemoryCopy(items[i], elements + (20 * i), 20, 20);
            }
            *(int*)(list + 4) = (int)(long)elements;
            *(int*)(list + 8) = (int)(long)(elements + (20 * items.Length));
            return (NativeVersionList*)list;
        }

        /// <summary>An OcaModelGUID from its 64-bit value (reserved byte, 3-byte manufacturer code, 4-byte model code).</summary>
        public static OcaModelGUID* ModelGuid_Create(ulong value)
        {
            OcaModelGUID* native = (OcaModelGUID*)NativeMemory.Alloc(sizeof(OcaModelGUID));
            native->MfrCode.Size = 3;
            native->ModelCode.Size = 4;
            for (int i = 0; i < 3; i++)
            {
                native->MfrCode.Data[i] = (byte)(value >> (8 * (6 - i)));
            }
            for (int i = 0; i < 4; i++)
            {
                native->ModelCode.Data[i] = (byte)(value >> (8 * (3 - i)));
            }
            return native;
        }
    }

    // -------------------------------------------------------------------------------------------------------
    // Natives on the device manager's and the value types' paths

    public static unsafe partial class Module1
    {
        /// <summary>
        /// A local event handler's native object, laid out as the wrappers read an OcaRoot: object number at +8,
        /// lockable at +12, role at +16.
        /// </summary>
        private static void* ConstructLocalObject(void* memory, uint objectNumber, bool lockable, OcaString* role)
        {
            byte* native = (byte*)memory;
            *(uint*)(native + 8) = objectNumber;
            *(native + 12) = (byte)(lockable ? 1 : 0);
            *(OcaString**)(native + 16) = (null == role) ? null : ManagedAdditionsNative.OcaString_Copy(role);
            return memory;
        }

        public static OcaRootProxy.EventHandler* OcaRootEventHandler_Construct(OcaRootProxy.EventHandler* memory, uint objectNumber, bool lockable, OcaString* role)
        {
            return (OcaRootProxy.EventHandler*)ConstructLocalObject(memory, objectNumber, lockable, role);
        }

        public static OcaManagerProxy.EventHandler* OcaManagerEventHandler_Construct(OcaManagerProxy.EventHandler* memory, uint objectNumber, byte lockable, OcaString* role)
        {
            return (OcaManagerProxy.EventHandler*)ConstructLocalObject(memory, objectNumber, 0 != lockable, role);
        }

        /// <summary>Copies a blob's bytes into a blob embedded in another native value.</summary>
        internal static void CopyBlob(OcaBlob* target, OcaBlob* source)
        {
            ushort size = (null == source) ? (ushort)0 : source->Size;
            byte* data = (byte*)NativeMemory.Alloc(Math.Max((int)size, 1));
            for (int i = 0; i < size; i++)
            {
                data[i] = source->Data[i];
            }
            target->Size = size;
            target->Data = data;
        }

        internal static bool SameBlob(OcaBlob* left, OcaBlob* right)
        {
            if (left->Size != right->Size)
            {
                return false;
            }
            for (int i = 0; i < left->Size; i++)
            {
                if (left->Data[i] != right->Data[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The bytes of a blob.</summary>
        public static byte[] BlobBytes(OcaBlob* blob)
        {
            byte[] bytes = new byte[(null == blob) ? 0 : blob->Size];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = blob->Data[i];
            }
            return bytes;
        }

        public static OcaNetworkAddress* OcaNetworkAddress_Construct(OcaNetworkAddress* native, OcaBlob* value)
        {
            CopyBlob(&native->Value, value);
            return native;
        }

        public static OcaNetworkNodeID* OcaNetworkNodeID_Construct(OcaNetworkNodeID* native, OcaBlob* value)
        {
            CopyBlob(&native->Value, value);
            return native;
        }

        public static OcaNetworkSystemInterfaceID* OcaNetworkSystemInterfaceID_Construct(OcaNetworkSystemInterfaceID* native, OcaBlob* systemInterfaceHandle, OcaNetworkAddress* myNetworkAddress)
        {
            CopyBlob(&native->SystemInterfaceHandle, systemInterfaceHandle);
            CopyBlob(&native->MyNetworkAddress.Value, (null == myNetworkAddress) ? null : &myNetworkAddress->Value);
            return native;
        }

        public static bool OcaNetworkAddress_Equals(OcaNetworkAddress* left, OcaNetworkAddress* right) => SameBlob(&left->Value, &right->Value);

        public static bool OcaNetworkNodeID_Equals(OcaNetworkNodeID* left, OcaNetworkNodeID* right) => SameBlob(&left->Value, &right->Value);

        public static bool OcaNetworkSystemInterfaceID_Equals(OcaNetworkSystemInterfaceID* left, OcaNetworkSystemInterfaceID* right)
        {
            return SameBlob(&left->SystemInterfaceHandle, &right->SystemInterfaceHandle) && SameBlob(&left->MyNetworkAddress.Value, &right->MyNetworkAddress.Value);
        }

        /// <summary>OcaRoot's PropertyChanged event, 1.1.</summary>
        public static OcaEventID* OcaRoot_GetPropertyChangedEventID()
        {
            return NativeMethods.OCALIB_OcaEventID_create_method1((OcaEventID*)NativeMemory.Alloc(8), 1, 1);
        }

        /// <summary>OcaEventHandler's OnEvent method, 3.1.</summary>
        public static OcaMethodID* OcaEventHandler_GetOnEventMethodID()
        {
            return OcaMethodID_Construct((OcaMethodID*)NativeMemory.Alloc(8), 3, 1);
        }

        /// <summary>An OcaMethodID: DefLevel at +4, MethodIndex at +6.</summary>
        public static OcaMethodID* OcaMethodID_Construct(OcaMethodID* native, ushort defLevel, ushort methodIndex)
        {
            *(ushort*)((byte*)native + 4) = defLevel;
            *(ushort*)((byte*)native + 6) = methodIndex;
            return native;
        }

        public static bool OcaMethodID_Equals(OcaMethodID* left, OcaMethodID* right)
        {
            return (left == right) || (null != left && null != right && *(uint*)((byte*)left + 4) == *(uint*)((byte*)right + 4));
        }

        /// <summary>Lock: answered asynchronously; the object is locked for the session unless another one holds it.</summary>
        public static int OcaRootProxy_Lock(ushort sessionID, uint targetONo)
        {
            return (int)DeviceNetwork.Answer(sessionID, targetONo, () => DeviceNetwork.Lock(sessionID, targetONo, true));
        }

        public static int OcaRootProxy_EndLock(ushort sessionID, uint handle)
        {
            return (int)DeviceNetwork.EndCommand(handle);
        }

        /// <summary>Unlock</summary>
        public static int OcaRootProxy_Unlock(ushort sessionID, uint targetONo)
        {
            return (int)DeviceNetwork.Answer(sessionID, targetONo, () => DeviceNetwork.Lock(sessionID, targetONo, false));
        }

        public static int OcaRootProxy_EndUnlock(ushort sessionID, uint handle)
        {
            return (int)DeviceNetwork.EndCommand(handle);
        }
    }

    public static unsafe partial class BridgedAPI
    {
        private static OcaStatus SetDeviceManager(ushort sessionID, string name, object value)
        {
            return DeviceNetwork.Answer(sessionID, DeviceNetwork.DeviceManagerONo, () => DeviceNetwork.Write(sessionID, DeviceNetwork.DeviceManagerONo, name, value));
        }

        public static OcaStatus ClientRequest_SetDeviceName(ushort sessionID, OcaString* deviceName)
        {
            return MelriRiaNative.DeviceManager_SetDeviceName(sessionID, ManagedAdditionsNative.OcaString_GetValue(deviceName));
        }

        public static OcaStatus ClientRequest_SetDeviceRole(ushort sessionID, OcaString* role)
        {
            return SetDeviceManager(sessionID, "DeviceRole", ManagedAdditionsNative.OcaString_GetValue(role));
        }

        public static OcaStatus ClientRequest_SetDeviceMessage(ushort sessionID, OcaString* message)
        {
            return SetDeviceManager(sessionID, "Message", ManagedAdditionsNative.OcaString_GetValue(message));
        }

        public static OcaStatus ClientRequest_SetDeviceEnabled(ushort sessionID, bool enabled)
        {
            return SetDeviceManager(sessionID, "Enabled", enabled);
        }

        public static OcaStatus ClientRequest_ClearDeviceResetCause(ushort sessionID)
        {
            return SetDeviceManager(sessionID, "ResetCause", 0);
        }

        public static OcaStatus ClientRequest_EndSetDeviceName(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndSetDeviceRole(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndSetDeviceMessage(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndSetDeviceEnabled(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndClearDeviceResetCause(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndSetDeviceResetKey(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus ClientRequest_EndSetUserInventoryCode(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);
    }

    public static unsafe partial class Methods
    {
        public static uint FirmwareManagerObjectNumber => DeviceNetwork.FirmwareManagerONo;

        public static ulong ModelGuidToUint64(OcaModelGUID* guid)
        {
            ulong value = 0;
            for (int i = 0; i < 3; i++)
            {
                value = (value << 8) | guid->MfrCode.Data[i];
            }
            for (int i = 0; i < 4; i++)
            {
                value = (value << 8) | guid->ModelCode.Data[i];
            }
            return value;
        }

        public static uint ModelGuidMfrCodeAsUint32(OcaModelGUID* guid) => (uint)(ModelGuidToUint64(guid) >> 32);

        public static uint ModelGuidModelCodeAsUint32(OcaModelGUID* guid) => (uint)ModelGuidToUint64(guid);

        public static bool ModelGuidEquals(OcaModelGUID* left, OcaModelGUID* right)
        {
            return (left == right) || (null != left && null != right && ModelGuidToUint64(left) == ModelGuidToUint64(right));
        }
    }

    public static unsafe partial class OcaBlock_Native
    {
        private static OcaBlock* s_rootBlock;
        private static int s_lastObjectNumber = 10000;

        public static OcaBlock* oca_block_get_root_block()
        {
            if (null == s_rootBlock)
            {
                s_rootBlock = (OcaBlock*)Module1.OcaRootEventHandler_Construct((OcaRootProxy.EventHandler*)NativeMemory.Alloc(64), 100, false, null);
            }
            return s_rootBlock;
        }

        /// <summary>Object numbers for local objects, unique in this process.</summary>
        public static uint oca_block_new_object_number()
        {
            return (uint)System.Threading.Interlocked.Increment(ref s_lastObjectNumber);
        }

        public static bool oca_block_add_object(OcaBlock* block, OcaRoot* member)
        {
            return null != member;
        }

        public static void oca_block_remove_object(OcaBlock* block, uint objectNumber)
        {
        }
    }

    public static unsafe partial class NativeMethods
    {
        public static void* OCALIB_new(uint size) => NativeMemory.Alloc(size);

        /// <summary>Blobs are equal when their bytes are.</summary>
        public static bool BlobEquals(OcaBlob* left, OcaBlob* right)
        {
            return (left == right) || (null != left && null != right && Module1.SameBlob(left, right));
        }

        public static OcaEvent* OcaEvent_Construct(OcaEvent* native, uint emitterONo, OcaEventID* eventID)
        {
            *(uint*)((byte*)native + 4) = emitterONo;
            *(OcaEventID*)((byte*)native + 8) = *eventID;
            return native;
        }

        public static OcaMethod* OcaMethod_Construct(OcaMethod* native, uint objectNumber, OcaMethodID* methodID)
        {
            *(uint*)((byte*)native + 4) = objectNumber;
            *(ulong*)((byte*)native + 8) = *(ulong*)methodID;
            return native;
        }

        public static bool OcaEvent_Equals(OcaEvent* left, OcaEvent* right)
        {
            return (left == right) || (null != left && null != right && *(uint*)((byte*)left + 4) == *(uint*)((byte*)right + 4)
                && ((OcaEventID*)((byte*)left + 8))->m_defLevel == ((OcaEventID*)((byte*)right + 8))->m_defLevel
                && ((OcaEventID*)((byte*)left + 8))->m_eventIndex == ((OcaEventID*)((byte*)right + 8))->m_eventIndex);
        }

        public static bool OcaMethod_Equals(OcaMethod* left, OcaMethod* right)
        {
            return (left == right) || (null != left && null != right && *(uint*)((byte*)left + 4) == *(uint*)((byte*)right + 4)
                && Module1.OcaMethodID_Equals((OcaMethodID*)((byte*)left + 8), (OcaMethodID*)((byte*)right + 8)));
        }

        public static OcaEventID* OCALIB_OcaEventID_create_method1(OcaEventID* native, ushort defLevel, ushort eventIndex)
        {
            native->m_defLevel = defLevel;
            native->m_eventIndex = eventIndex;
            return native;
        }

        public static uint OcaSubscriptionManager_ObjectNumber => DeviceNetwork.SubscriptionManagerONo;

        /// <summary>AES70 fixed object number of the coding manager.</summary>
        public static uint CodingManagerObjectNumber => 12;

        public static OcaVersion* ConstructVersion(OcaVersion* native, uint major, uint minor, uint build, OcaComponent component)
        {
            byte* record = (byte*)native;
            *(uint*)(record + 4) = major;
            *(uint*)(record + 8) = minor;
            *(uint*)(record + 12) = build;
            *(int*)(record + 16) = (ushort)component;
            return native;
        }

        /// <summary>Versions compare by major, minor, build; the component takes no part.</summary>
        private static int CompareVersions(OcaVersion* left, OcaVersion* right)
        {
            for (int offset = 4; offset <= 12; offset += 4)
            {
                int compared = (*(uint*)((byte*)left + offset)).CompareTo(*(uint*)((byte*)right + offset));
                if (0 != compared)
                {
                    return compared;
                }
            }
            return 0;
        }

        public static bool VersionEquals(OcaVersion* left, OcaVersion* right) => 0 == CompareVersions(left, right);

        public static bool VersionLess(OcaVersion* left, OcaVersion* right) => CompareVersions(left, right) < 0;

        public static bool VersionLessOrEqual(OcaVersion* left, OcaVersion* right) => CompareVersions(left, right) <= 0;

        public static bool VersionGreater(OcaVersion* left, OcaVersion* right) => CompareVersions(left, right) > 0;

        public static bool VersionGreaterOrEqual(OcaVersion* left, OcaVersion* right) => CompareVersions(left, right) >= 0;
    }
}
