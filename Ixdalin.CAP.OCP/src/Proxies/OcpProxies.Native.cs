/*
 * Implements the proxy calls by encoding parameters as big-endian bytes and sending them through
 * OcpCommandHandlerController.Instance to an object number and a method given by class ID and
 * index. Synchronous calls return the status and decode the output bytes; Begin calls return a
 * handle whose result arrives with ResponseReceived and is collected by an End helper that keeps
 * only the status. Event subscriptions go as commands without a waited-for response to the
 * subscription manager at object number 3, from whichever proxy owns the event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixdalin.CAP.OCP.Data;
using OcpNative = OcaNative.OcpNative;

namespace Ixdalin.CAP.OCP.Data
{
    public abstract partial class OcpRoot
    {
        /// <summary>
        /// The class version comes straight from the native library on each read.
        /// </summary>
        private static byte enum_property_OcpRoot_ClassVersion_get() => OcpNative.OcpRoot_ClassVersion();

        private static unsafe global::OcaNative.OcpStatus enum_method_OcpRoot_Lock(global::OcaNative.OcpRoot* native, SessionID sessionID) => OcpNative.NotImplemented();

        private static unsafe global::OcaNative.OcpStatus enum_method_OcpRoot_Unlock(global::OcaNative.OcpRoot* native, SessionID sessionID) => OcpNative.NotImplemented();
    }
}

namespace Ixdalin.CAP.OCP.Proxies
{
    /// <summary>
    /// The native event handler block of a proxy, bound to the proxy's session.
    /// </summary>
    internal static class ProxyEventHandler
    {
        public static unsafe global::OcaNative.ProxyEventHandler* Create(global::OcaNative.ProxyEventHandler* handler, SessionID sessionID) => handler;
    }

    public partial class OcpRootProxy
    {
        /// <summary>
        /// OCP class IDs and method indexes as the devices define them: root 1, managers 1.3, and
        /// below those the device manager 1.3.1, firmware manager 1.3.3, subscription manager 1.3.4,
        /// object list manager 1.3.5 and ARNI manager 1.3.6.
        /// </summary>
        public static OcpClassID ClassID => new OcpClassID(1);

        /// <summary>
        /// Lock and Unlock are methods 1 and 2 of the root class 1.
        /// </summary>
        private const byte LOCK_METHOD_INDEX = 1;

        private const byte UNLOCK_METHOD_INDEX = 2;

        /// <summary>
        /// These indexes are used with the subscription manager's class ID 1.3.4 in
        /// SendSubscription, so they share numbers with Lock and Unlock without meaning the same
        /// method.
        /// </summary>
        private const byte ADD_SUBSCRIPTION_METHOD_INDEX = 1;

        private const byte REMOVE_SUBSCRIPTION_METHOD_INDEX = 2;

        /// <summary>
        /// Sends Lock with no parameters and waits for it; the output bytes are dropped and only
        /// the status is returned.
        /// </summary>
        private OcpStatus LockNative(SessionID sessionID, OcpONo targetONo)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.SendCommandWithResponse(sessionID, targetONo, new OcpMethodID(OcpRootProxy.ClassID, LOCK_METHOD_INDEX), new byte[0], out outputParams);
        }

        /// <summary>
        /// Collects the result of a started lock by its handle, keeping only the status.
        /// </summary>
        private OcpStatus EndLockNative(uint handle)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.EndSendCommandWithResponse(handle, out outputParams);
        }

        /// <summary>
        /// Same as LockNative but with the Unlock method index.
        /// </summary>
        private OcpStatus UnlockNative(SessionID sessionID, OcpONo targetONo)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.SendCommandWithResponse(sessionID, targetONo, new OcpMethodID(OcpRootProxy.ClassID, UNLOCK_METHOD_INDEX), new byte[0], out outputParams);
        }

        /// <summary>
        /// Same as EndLockNative, for a started unlock.
        /// </summary>
        private OcpStatus EndUnlockNative(uint handle)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.EndSendCommandWithResponse(handle, out outputParams);
        }

        /// <summary>
        /// Subscribes this proxy's session to the event of its target object at the device's
        /// subscription manager.
        /// </summary>
        private void SubscribeEvent(OcpEventID eventID)
        {
            SendSubscription(ADD_SUBSCRIPTION_METHOD_INDEX, eventID);
        }

        private void UnsubscribeEvent(OcpEventID eventID)
        {
            SendSubscription(REMOVE_SUBSCRIPTION_METHOD_INDEX, eventID);
        }

        private void SendSubscription(byte methodIndex, OcpEventID eventID)
        {
            // When events are not registered, or the session is no longer valid, nothing is sent
            // and the call returns quietly.
            if (!m_registerEvents || !OcpCommandHandlerController.Instance.IsSessionIDValid(m_sessionID))
            {
                return;
            }
            // Parameters: emitter ONo (4 bytes), class field count, class fields, event index.
            List<byte> parameters = new List<byte>(OcpCommandHandlerController.ToBigEndian((uint)m_targetONo));
            byte[] classFields = eventID.ClassID.GetFields();
            parameters.Add((byte)classFields.Length);
            parameters.AddRange(classFields);
            parameters.Add(eventID.EventIndex);
            // SendCommand drops the handle, so whether the subscription was accepted is not
            // returned here.
            OcpCommandHandlerController.Instance.SendCommand(m_sessionID, OcpONo.OCP_PRIMARY_OBJECTS_SUBSCRIPTION_MANAGER, new OcpMethodID(OcpSubscriptionManagerProxy.ClassID, methodIndex), parameters.ToArray());
        }

        /// <summary>
        /// The native block is deleted through the native delete operator; clearing the field makes
        /// a second call do nothing.
        /// </summary>
        private unsafe void UninitializeEvents()
        {
            if (null != m_eventHandler)
            {
                global::OcaNative.Operators.delete(m_eventHandler);
                m_eventHandler = null;
            }
        }
    }

    public partial class OcpDeviceManagerProxy
    {
        /// <summary>
        /// new hides the root's ClassID; the device manager is class 1.3.1.
        /// </summary>
        public static new OcpClassID ClassID => new OcpClassID(1, 3, 1);

        private const byte GET_STATE_METHOD_INDEX = 9;

        /// <summary>
        /// ObjectNumber is passed to the base as the object the commands are addressed to.
        /// </summary>
        public OcpDeviceManagerProxy(SessionID sessionID, bool registerEvents)
            : base(sessionID, ObjectNumber, registerEvents)
        {
        }

        public OcpDeviceManagerProxy(SessionID sessionID, bool registerEvents, bool createNativeEventHandler)
            : base(sessionID, ObjectNumber, registerEvents, createNativeEventHandler)
        {
        }

        /// <summary>
        /// Reads the device's state flags.
        /// </summary>
        public OcpStatus GetState(out OcpDeviceState state)
        {
            byte[] outputParams;
            OcpStatus status = SendCommandWithResponse(new OcpMethodID(ClassID, GET_STATE_METHOD_INDEX), new byte[0], out outputParams);
            // The first output byte is taken as the flag set only when the status is OK and at
            // least one byte came back; otherwise state is 0, no flags. Example: 0x05 reads as
            // IsFullyOperational | IsReadyForImageUpdate.
            state = ((OcpStatus.OK == status) && (outputParams.Length >= 1)) ? (OcpDeviceState)outputParams[0] : 0;
            return status;
        }

        private void Dispose_Unmanaged()
        {
        }

        private void Dispose_Finalizer()
        {
        }

        /// <summary>
        /// These End helpers all pass the handle to EndNative and so return only the status, never
        /// output data.
        /// </summary>
        private static OcpStatus OcpDeviceManager_EndSetNodeName(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_EndSetRole(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_EndSetUserInventoryCode(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_SetEnabled(SessionID sessionID, bool enabled) => (OcpStatus)OcpNative.NotImplemented();

        private static OcpStatus OcpDeviceManager_EndSetEnabled(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_EndSetResetKey(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_ClearResetCause(SessionID sessionID) => (OcpStatus)OcpNative.NotImplemented();

        private static OcpStatus OcpDeviceManager_EndClearResetCause(uint handle) => EndNative(handle);

        private static OcpStatus OcpDeviceManager_EndConfigureLogging(uint handle) => EndNative(handle);

        /// <summary>
        /// Collects a started command's result by handle and drops its output bytes.
        /// </summary>
        private static OcpStatus EndNative(uint handle)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.EndSendCommandWithResponse(handle, out outputParams);
        }
    }

    public partial class OcpFirmwareManagerProxy
    {
        /// <summary>
        /// The firmware manager is class 1.3.3.
        /// </summary>
        public static new OcpClassID ClassID => new OcpClassID(1, 3, 3);

        private const byte GET_COMPONENT_VERSIONS_METHOD_INDEX = 1;

        private const byte ADD_HOST_PROCESSOR_IMAGE_DATA_METHOD_INDEX = 3;

        private const byte VERIFY_HOST_PROCESSOR_IMAGE_METHOD_INDEX = 4;

        public OcpFirmwareManagerProxy(SessionID sessionID, bool registerEvents)
            : base(sessionID, ObjectNumber, registerEvents)
        {
        }

        public OcpFirmwareManagerProxy(SessionID sessionID, bool registerEvents, bool createNativeEventHandler)
            : base(sessionID, ObjectNumber, registerEvents, createNativeEventHandler)
        {
        }

        /// <summary>
        /// Reads the versions of the device's firmware components. The response holds a count (2 bytes)
        /// and per component its number (2 bytes) and major, minor and build (4 bytes each), big-endian.
        /// </summary>
        public OcpStatus GetComponentVersions(out ReadOnlyCollection<OcpVersion> componentVersions)
        {
            byte[] outputParams;
            // No parameters are sent; the whole list comes back in one response.
            OcpStatus status = SendCommandWithResponse(new OcpMethodID(ClassID, GET_COMPONENT_VERSIONS_METHOD_INDEX), new byte[0], out outputParams);
            List<OcpVersion> versions = new List<OcpVersion>();
            // When the status is not OK, or fewer than 2 bytes came back, the list stays empty and
            // the status is returned as is.
            if (OcpStatus.OK == status && outputParams.Length >= 2)
            {
                // The count is a 16-bit big-endian number: bytes 00 02 mean 2 entries.
                int count = (outputParams[0] << 8) | outputParams[1];
                // Each entry is 14 bytes; the loop stops at count or when fewer than 14 bytes
                // remain, so a cut-off last entry is left out. Example: 16 bytes with count 1 give
                // one entry at offset 2.
                for (int i = 0, offset = 2; i < count && offset + 14 <= outputParams.Length; i++, offset += 14)
                {
                    ushort component = (ushort)((outputParams[offset] << 8) | outputParams[offset + 1]);
                    // Bytes 00 01, 00 00 00 02, 00 00 00 05, 00 00 00 0A give HOST_PROCESSOR
                    // version 2.5.10; each entry makes its own native version object.
                    versions.Add(new OcpVersion((OcpComponent)component, OcpCommandHandlerController.FromBigEndian(outputParams, offset + 2), OcpCommandHandlerController.FromBigEndian(outputParams, offset + 6), OcpCommandHandlerController.FromBigEndian(outputParams, offset + 10)));
                }
            }
            componentVersions = new ReadOnlyCollection<OcpVersion>(versions);
            return status;
        }

        /// <summary>
        /// Sends one packet of the host processor image: packet number (4 bytes), length (2 bytes) and
        /// the data. The result comes through ResponseReceived with the handle.
        /// </summary>
        public bool BeginAddHostProcessorImageData(uint packetNumber, byte[] data, out uint handle, IntPtr context)
        {
            if (null == data)
            {
                throw new ArgumentNullException("data");
            }
            // Example: packet 3 with 300 data bytes gives 00 00 00 03, then 01 2C for the length,
            // then the data.
            List<byte> parameters = new List<byte>(OcpCommandHandlerController.ToBigEndian(packetNumber));
            parameters.Add((byte)(data.Length >> 8));
            parameters.Add((byte)data.Length);
            parameters.AddRange(data);
            // The bool says whether the command was started; the device's status for this packet
            // comes later through EndSendCommandWithResponse with the handle.
            return BeginSendCommandWithResponse(new OcpMethodID(ClassID, ADD_HOST_PROCESSOR_IMAGE_DATA_METHOD_INDEX), parameters.ToArray(), context, out handle);
        }

        /// <summary>
        /// Asks the device to check the received image against the CRC (4 bytes). The result comes
        /// through ResponseReceived with the handle.
        /// </summary>
        public bool BeginVerifyHostProcessorImage(uint crc, out uint handle, IntPtr context)
        {
            // The CRC is the whole parameter block, four bytes most significant first.
            return BeginSendCommandWithResponse(new OcpMethodID(ClassID, VERIFY_HOST_PROCESSOR_IMAGE_METHOD_INDEX), OcpCommandHandlerController.ToBigEndian(crc), context, out handle);
        }
    }

    public partial class OcpArniManagerProxy
    {
        /// <summary>
        /// The ARNI manager is class 1.3.6.
        /// </summary>
        public static new OcpClassID ClassID => new OcpClassID(1, 3, 6);

        public OcpArniManagerProxy(SessionID sessionID, bool registerEvents)
            : base(sessionID, ObjectNumber, registerEvents)
        {
        }

        private void Dispose_Unmanaged()
        {
        }

        private void Dispose_Finalizer()
        {
        }

        /// <summary>
        /// These End helpers hand the handle to this class's own EndNative and return only the
        /// status.
        /// </summary>
        private static OcpStatus OcpArniManager_EndConfigureGeneral(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_EndConfigureDhcp(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_ConfigureIgmp(SessionID sessionID, bool state, ushort version, ushort repetitionRate) => (OcpStatus)OcpNative.NotImplemented();

        private static OcpStatus OcpArniManager_EndConfigureIgmp(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_EndConfigureDns(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_EndConfigureCarp(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_EndConfigureSubdomainList(uint handle) => EndNative(handle);

        private static OcpStatus OcpArniManager_ResetToDefault(SessionID sessionID) => (OcpStatus)OcpNative.NotImplemented();

        private static OcpStatus OcpArniManager_EndResetToDefault(uint handle) => EndNative(handle);

        /// <summary>
        /// Same as the device manager's EndNative: the status is kept and the output bytes are
        /// dropped.
        /// </summary>
        private static OcpStatus EndNative(uint handle)
        {
            byte[] outputParams;
            return OcpCommandHandlerController.Instance.EndSendCommandWithResponse(handle, out outputParams);
        }
    }

    public partial class OcpSubscriptionManagerProxy
    {
        /// <summary>
        /// SendSubscription in the root proxy uses this class ID for every add and remove.
        /// </summary>
        public static OcpClassID ClassID => new OcpClassID(1, 3, 4);

        public OcpSubscriptionManagerProxy(SessionID sessionID, bool registerEvents)
            : base(sessionID, ObjectNumber, registerEvents)
        {
        }
    }

    public partial class OcpObjectListManagerProxy
    {
        /// <summary>
        /// The object list manager is class 1.3.5.
        /// </summary>
        public static OcpClassID ClassID => new OcpClassID(1, 3, 5);

        public OcpObjectListManagerProxy(SessionID sessionID, bool registerEvents)
            : base(sessionID, ObjectNumber, registerEvents)
        {
        }
    }
}
