using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Managers
{
    /// <summary>
    /// The OcaDeviceManager defines basic device properties, operational state and methods.
    /// <p>
    /// The OcaDeviceManager and OcaNetworkManager together provide a place to store all attributes
    /// that identify the device in human language. The OcaDeviceManager also has methods and states
    /// and properties that contribute to application-level device management.
    /// </p>
    /// </summary>
    public partial class OcaDeviceManagerProxy : OcaManagerProxy
    {
        #region Methods

        #region SetDeviceName

        /// <summary>
        /// Set the user-friendly name of the device.
        /// </summary>
        /// <param name="deviceName">The user-friendly name of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetDeviceName(OcaString deviceName)
        {
            // Checked before _Native is read, so a null name fails here with the parameter named
            // rather than inside the request call.
            if (null == deviceName)
            {
                throw new ArgumentNullException("deviceName");
            }

            // This only issues the request. The returned status says whether it could be sent, and
            // the final result is read later through EndSetDeviceName, using the handle delivered
            // with the completion notification.
            OcaStatus _nRtnStatus = (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_SetDeviceName((ushort)SessionID, deviceName._Native);
            // Keeps deviceName reachable until the native request call has read its data. No
            // KeepAlive on this proxy is needed, because only the session ID is passed, not a
            // pointer owned by the proxy.
            GC.KeepAlive(deviceName);
            return _nRtnStatus;
        } // SetDeviceName ()

        /// <summary>
        /// Indicate the status of the SetDeviceName() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetDeviceName(OcaUint32 handle)
        {
            // Both the request and this call are keyed by this proxy's SessionID. The handle must
            // therefore belong to a request issued on the same session.
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetDeviceName((ushort)SessionID, (uint)handle);
        } // EndSetDeviceName ()
        #endregion // SetDeviceName

        #region SetDeviceRole

        /// <summary>
        /// Set the role of the device, which is a description of what the device is supposed to be doing from
        /// the perspective of the network owner.
        /// </summary>
        /// <param name="role">The role of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetDeviceRole(OcaString role)
        {
            if (null == role)
            {
                throw new ArgumentNullException("role");
            }

            // Same pattern as SetDeviceName. The immediate status covers only the sending of the
            // request, and EndSetDeviceRole gives the final outcome.
            OcaStatus _nRtnStatus = (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_SetDeviceRole((ushort)SessionID, role._Native);
            GC.KeepAlive(role);
            return _nRtnStatus;
        } // SetDeviceRole ()

        /// <summary>
        /// Indicate the status of the SetDeviceRole() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetDeviceRole(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetDeviceRole((ushort)SessionID, (uint)handle);
        } // EndSetDeviceRole ()
        #endregion // SetDeviceRole


        #region SetUserInventoryCode

        /// <summary>
        /// Indicate the status of the SetUserInventoryCode() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetUserInventoryCode(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetUserInventoryCode((ushort)SessionID, (uint)handle);
        } // EndSetUserInventoryCode ()
        #endregion // SetUserInventoryCode

        #region SetEnabled

        /// <summary>
        /// Set the Boolean that indicates whether or not the device is "enabled," meaning that the device is ready
        /// to perform its functions as part of the overall network.
        /// </summary>
        /// <param name="enabled">The enabled property of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public OcaStatus SetEnabled(OcaBoolean enabled)
        {
            // There is no argument check here. The flag is passed to the native request as given,
            // and the completion arrives through EndSetEnabled.
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_SetDeviceEnabled((ushort)SessionID, enabled);
        } // SetEnabled ()

        /// <summary>
        /// Indicate the status of the SetEnabled() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetEnabled(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetDeviceEnabled((ushort)SessionID, (uint)handle);
        } // EndSetEnabled ()
        #endregion // SetEnabled

        #region SetResetKey

        /// <summary>
        /// Indicate the status of the SetResetKey() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetResetKey(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetDeviceResetKey((ushort)SessionID, (uint)handle);
        } // EndSetResetKey ()
        #endregion // SetResetKey

        #region ClearResetCause

        /// <summary>
        /// Clear the reset cause of the device.  This method can clear the reset cause to avoid duplicate reports.
        /// If a reset results in a change to the operational state of the device, the reset cause is nullified.
        /// </summary>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public OcaStatus ClearResetCause()
        {
            // There are no arguments. The session alone identifies the device whose reset cause is
            // cleared, and EndClearResetCause reports the result.
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_ClearDeviceResetCause((ushort)SessionID);
        } // ClearResetCause ()

        /// <summary>
        /// Indicate the status of the ClearResetCause() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndClearResetCause(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndClearDeviceResetCause((ushort)SessionID, (uint)handle);
        } // EndClearResetCause ()
        #endregion // ClearResetCause

        #region SetMessage

        /// <summary>
        /// Set the device error conditions.
        /// </summary>
        /// <param name="message">The device error conditions.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetMessage(OcaString message)
        {
            if (null == message)
            {
                throw new ArgumentNullException("message");
            }

            // The message is sent as a request on this session. Its final status arrives through
            // EndSetMessage with the handle from the notification.
            OcaStatus _nRtnStatus = (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_SetDeviceMessage((ushort)SessionID, message._Native);
            // Keeps the message object reachable until its native data has been consumed by the
            // request call.
            GC.KeepAlive(message);
            return _nRtnStatus;
        } // SetMessage ()

        /// <summary>
        /// Indicate the status of the SetMessage() method call after the client application has
        /// been notified of its completion.
        /// </summary>
        /// <param name="handle">The unique handle that is related to the pending method
        /// call.  This unique handle is returned to the client application via a notification method call.
        /// </param>
        /// <returns>An OcaStatus value that indicates the final status of the method call as it is to
        /// be provided via the callback.</returns>
        public OcaStatus EndSetMessage(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.BridgedAPI.ClientRequest_EndSetDeviceMessage((ushort)SessionID, (uint)handle);
        } // EndSetMessage ()
        #endregion // SetMessage
        #endregion // Methods
    } // class OcaDeviceManagerProxy
} // namespace
