using System;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events
{
    #region Events

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager DeviceNameChanged event.
    /// </summary>
    public class OcaDeviceManagerDeviceNameChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the device name that generated the event.
        /// </summary>
        public OcaString DeviceName
        {
            get
            {
                // Returns the stored object itself, so every handler of the same event sees the
                // same instance.
                return m_deviceName;
            }
        } // DeviceName

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager DeviceNameChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="deviceName">The device name that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerDeviceNameChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaString deviceName,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // Internal, so only this assembly constructs these arguments. Handlers receive them
            // but cannot build them. The reference is stored as given, without a null check, so a
            // null passed in surfaces as a null DeviceName.
            m_deviceName = deviceName;
        } // (constructor)

        /// <summary>
        /// Assigned only in the constructor. No member of this class changes it afterwards.
        /// </summary>
        private OcaString m_deviceName;
    } // class OcaDeviceManagerDeviceNameChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager DeviceRoleChanged event.
    /// </summary>
    public class OcaDeviceManagerDeviceRoleChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the device role that generated the event.
        /// </summary>
        public OcaString DeviceRole
        {
            get
            {
                return m_deviceRole;
            }
        } // DeviceRole

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager DeviceRoleChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="deviceRole">The device role that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerDeviceRoleChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaString deviceRole,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // Stored without a null check, like the other event arguments in this file. The role
            // string is not validated here.
            m_deviceRole = deviceRole;
        } // (constructor)

        private OcaString m_deviceRole;
    } // class OcaDeviceManagerDeviceRoleChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager UserInventoryCodeChanged event.
    /// </summary>
    public class OcaDeviceManagerUserInventoryCodeChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the user inventory code that generated the event.
        /// </summary>
        public OcaString UserInventoryCode
        {
            get
            {
                return m_userInventoryCode;
            }
        } // UserInventoryCode

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager UserInventoryCodeChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="userInventoryCode">The user inventory code that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerUserInventoryCodeChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaString userInventoryCode,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // The inventory code is kept as the constructor received it. The DeviceRole and
            // DeviceName arguments follow the same rule.
            m_userInventoryCode = userInventoryCode;
        } // (constructor)

        private OcaString m_userInventoryCode;
    } // class OcaDeviceManagerUserInventoryCodeChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager EnabledChanged event.
    /// </summary>
    public class OcaDeviceManagerEnabledChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the device "enabled" flag that generated the event.
        /// </summary>
        public OcaBoolean Enabled
        {
            get
            {
                return m_enabled;
            }
        } // Enabled

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager EnabledChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="enabled">The device "enabled" flag that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerEnabledChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaBoolean enabled,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // The flag is stored unchanged. The Enabled getter hands back this same value.
            m_enabled = enabled;
        } // (constructor)

        private OcaBoolean m_enabled;
    } // class OcaDeviceManagerEnabledChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager StateChanged event.
    /// </summary>
    public class OcaDeviceManagerStateChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the device state that generated the event.
        /// </summary>
        public OcaDeviceState DeviceState
        {
            get
            {
                // Returns exactly the value handed to the constructor. Nothing here maps or
                // validates it.
                return m_state;
            }
        } // DeviceState

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager StateChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="state">The device state that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerStateChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaDeviceState state,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // The state arrives as OcaDeviceState, not as OcaDeviceManager.OperationalState. A
            // handler comparing against that enum has to convert between the two types itself.
            m_state = state;
        } // (constructor)

        private OcaDeviceState m_state;
    } // class OcaDeviceManagerStateChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager ResetCauseChanged event.
    /// </summary>
    public class OcaDeviceManagerResetCauseChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the reset cause that generated the event.
        /// </summary>
        public OcaResetCause ResetCause
        {
            get
            {
                return m_resetCause;
            }
        } // ResetCause

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager ResetCauseChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="resetCause">The reset cause that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerResetCauseChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaResetCause resetCause,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // Stored as given, with no check. The reset cause property is described as nullable,
            // so handlers should be ready for whatever empty form the caller passes in.
            m_resetCause = resetCause;
        } // (constructor)

        /// <summary>
        /// Set once in the constructor and only read afterwards through ResetCause.
        /// </summary>
        private OcaResetCause m_resetCause;
    } // class OcaDeviceManagerResetCauseChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager MessageChanged event.
    /// </summary>
    public class OcaDeviceManagerMessageChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the message that generated the event.
        /// </summary>
        public OcaString Message
        {
            get
            {
                return m_message;
            }
        } // Message

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager MessageChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="message">The message that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerMessageChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaString message,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // Stored as given. The message text is neither copied nor checked before handlers read
            // it.
            m_message = message;
        } // (constructor)

        private OcaString m_message;
    } // class OcaDeviceManagerMessageChangedEventArgs

    /// <summary>
    /// This EventArgs object provides the arguments relevant to an
    /// OcaDeviceManager ManagersChanged event.
    /// </summary>
    public class OcaDeviceManagerManagersChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Retrieve the manager descriptor list that generated the event.
        /// </summary>
        public ReadOnlyCollection<OcaManagerDescriptor> Managers
        {
            get
            {
                // Hands back the same collection object for every read. Handlers must not assume a
                // snapshot taken when the event was raised.
                return m_managers;
            }
        } // Managers

        /// <summary>
        /// An internal constructor.  This constructor is used internally to construct an event
        /// argument for an OcaDeviceManager ManagersChanged event.
        /// </summary>
        /// <param name="sessionID">The unique ID of the session in which the event occurred.</param>
        /// <param name="context">The blob of data provided by the client with his event subscription.
        /// This data can be used like a cookie for the client to retrieve structured context information
        /// about this event.  The OCA Library does not interpret this data in any way.
        /// </param>
        /// <param name="emitterONo">The ONo of the object that emitted this event as a string.</param>
        /// <param name="managers">The manager descriptor list that generated the event.</param>
        /// <param name="changeType">Information on the behavior of the event.</param>
        internal OcaDeviceManagerManagersChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            ReadOnlyCollection<OcaManagerDescriptor> managers,
            OcaPropertyChangeType changeType)
            : base( sessionID, context, emitterONo, changeType)
        {
            // A ReadOnlyCollection is a view over the list it wraps. Handlers cannot modify the
            // list through it, but changes the list's owner makes afterwards show through here.
            m_managers = managers;
        } // (constructor)

        /// <summary>
        /// Assigned only in the constructor. The read-only wrapper stops modification through this
        /// property, but not by whoever holds the underlying list.
        /// </summary>
        private ReadOnlyCollection<OcaManagerDescriptor> m_managers;
    } // class OcaDeviceManagerManagersChangedEventArgs
    #endregion // Events
} // namespace
