using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;

namespace Oca.Occ.Proxies.Managers.Events
{
    /// <summary>
    /// Event handler for the <see cref="OcaDeviceManager" /> events.
    /// </summary>   
    /// <seealso cref="OcaManagerEventHandler" />
    public partial class OcaDeviceManagerEventHandler : OcaManagerEventHandler
    {
        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.DeviceName" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerDeviceNameChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerDeviceNameChangedEventArgs> DeviceNameChanged;

        /// <summary>
        /// Raises the <see cref="DeviceNameChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerDeviceNameChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_DeviceNameChanged(object sender, OcaDeviceManagerDeviceNameChangedEventArgs e)
        {
            // Copy the delegate into a local first, so a subscriber removing itself between the
            // null check and the call cannot leave a null delegate to invoke.
            EventHandler<OcaDeviceManagerDeviceNameChangedEventArgs> temp = DeviceNameChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.DeviceRole" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerDeviceRoleChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerDeviceRoleChangedEventArgs> DeviceRoleChanged;

        /// <summary>
        /// Raises the <see cref="DeviceRoleChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerDeviceRoleChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_DeviceRoleChanged(object sender, OcaDeviceManagerDeviceRoleChangedEventArgs e)
        {
            // Local copy for the same reason as in raise_DeviceNameChanged: the null check and the
            // call must see the same delegate.
            EventHandler<OcaDeviceManagerDeviceRoleChangedEventArgs> temp = DeviceRoleChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.UserInventoryCode" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerUserInventoryCodeChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerUserInventoryCodeChangedEventArgs> UserInventoryCodeChanged;

        /// <summary>
        /// Raises the <see cref="UserInventoryCodeChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerUserInventoryCodeChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_UserInventoryCodeChanged(object sender, OcaDeviceManagerUserInventoryCodeChangedEventArgs e)
        {
            // Local copy so the null check and the call see the same delegate, even if handlers
            // are removed on another thread.
            EventHandler<OcaDeviceManagerUserInventoryCodeChangedEventArgs> temp = UserInventoryCodeChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.Enabled" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerEnabledChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerEnabledChangedEventArgs> EnabledChanged;

        /// <summary>
        /// Raises the <see cref="EnabledChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerEnabledChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_EnabledChanged(object sender, OcaDeviceManagerEnabledChangedEventArgs e)
        {
            // Local copy keeps the check and the call on one delegate, as in the other raise
            // methods.
            EventHandler<OcaDeviceManagerEnabledChangedEventArgs> temp = EnabledChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.State" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerStateChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Raises the <see cref="StateChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerStateChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_StateChanged(object sender, OcaDeviceManagerStateChangedEventArgs e)
        {
            // Same local-copy pattern. With no subscribers the call is skipped and nothing is
            // raised.
            EventHandler<OcaDeviceManagerStateChangedEventArgs> temp = StateChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.ResetCause" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerResetCauseChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerResetCauseChangedEventArgs> ResetCauseChanged;

        /// <summary>
        /// Raises the <see cref="ResetCauseChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerResetCauseChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_ResetCauseChanged(object sender, OcaDeviceManagerResetCauseChangedEventArgs e)
        {
            // Local copy of the delegate. The event args are passed through unchanged, so the
            // caller builds them.
            EventHandler<OcaDeviceManagerResetCauseChangedEventArgs> temp = ResetCauseChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.Message" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerMessageChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerMessageChangedEventArgs> MessageChanged;

        /// <summary>
        /// Raises the <see cref="MessageChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerMessageChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_MessageChanged(object sender, OcaDeviceManagerMessageChangedEventArgs e)
        {
            // Local copy of the delegate, so a concurrent unsubscribe cannot cause a null
            // invocation.
            EventHandler<OcaDeviceManagerMessageChangedEventArgs> temp = MessageChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Occurs when <see cref="RPC_OcaDeviceManager.Managers" /> changes
        /// </summary>
        /// <seealso cref="OcaDeviceManagerManagersChangedEventArgs" />
        public event EventHandler<OcaDeviceManagerManagersChangedEventArgs> ManagersChanged;

        /// <summary>
        /// Raises the <see cref="ManagersChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="OcaDeviceManagerManagersChangedEventArgs" /> instance containing the event data.</param>
        protected void raise_ManagersChanged(object sender, OcaDeviceManagerManagersChangedEventArgs e)
        {
            // Local copy of the delegate. Every subscriber receives the same args instance.
            EventHandler<OcaDeviceManagerManagersChangedEventArgs> temp = ManagersChanged;
            if(null != temp)
                temp(sender, e);
        }

        /// <summary>
        /// Gets the native event handler.
        /// </summary>
        /// <value>A pointer to the native event handler.</value>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            // This is a pointer cast, not a conversion. No null check is made, so whatever
            // m_native holds is handed to the base class as an OcaRoot pointer.
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// Set once Cleanup has run, so CleanupManaged runs at most once through the disposing
        /// path.
        /// </summary>
        private bool m_bDisposed;

        private unsafe global::OcaNative.OcaDeviceManagerProxy.EventHandler* m_native;

        /// <summary>
        /// Only Dispose(true) calls this. Repeated calls do nothing after the first.
        /// </summary>
        private void Cleanup()
        {
            if(!m_bDisposed) this.CleanupManaged();
            // The flag is set even if CleanupManaged throws, so a second Dispose does not retry
            // it.
            m_bDisposed = true;
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.DeviceName" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="deviceName">The device name.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnDeviceNameChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* deviceName, OcaPropertyChangeType changeType)
        {
            // The args are built before the subscriber check, so the native values are converted,
            // and any conversion exception thrown, even when no handler is attached.
            OcaDeviceManagerDeviceNameChangedEventArgs args = new OcaDeviceManagerDeviceNameChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (global::Oca.Occ.DataTypes.OcaString)deviceName, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // This takes a local copy of the event, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            EventHandler<OcaDeviceManagerDeviceNameChangedEventArgs> handler = DeviceNameChanged;
            if(null != handler)
            {
                // The sender is always this handler object, not the native emitter. The emitter
                // ONo travels in the args.
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.DeviceRole" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="deviceRole">The device role.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnDeviceRoleChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* deviceRole, OcaPropertyChangeType changeType)
        {
            // The args are built, and the native role string converted, whether or not anyone
            // subscribes.
            OcaDeviceManagerDeviceRoleChangedEventArgs args = new OcaDeviceManagerDeviceRoleChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (global::Oca.Occ.DataTypes.OcaString)deviceRole, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // The local copy guards against a concurrent unsubscribe.
            EventHandler<OcaDeviceManagerDeviceRoleChangedEventArgs> handler = DeviceRoleChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.UserInventoryCode" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="userInventoryCode">The user inventory code.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnUserInventoryCodeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* userInventoryCode, OcaPropertyChangeType changeType)
        {
            // The native string is converted before the handler check, so the conversion runs on
            // every notification.
            OcaDeviceManagerUserInventoryCodeChangedEventArgs args = new OcaDeviceManagerUserInventoryCodeChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (global::Oca.Occ.DataTypes.OcaString)userInventoryCode, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerUserInventoryCodeChangedEventArgs> handler = UserInventoryCodeChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.Enabled" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnEnabledChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool enabled, OcaPropertyChangeType changeType)
        {
            // The one-byte marshaled bool is wrapped as OcaBoolean. The args are built whether or
            // not anyone subscribes.
            OcaDeviceManagerEnabledChangedEventArgs args = new OcaDeviceManagerEnabledChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaBoolean)enabled, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerEnabledChangedEventArgs> handler = EnabledChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.State" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="state">The state.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaDeviceState state, OcaPropertyChangeType changeType)
        {
            // The native enum is cast to the managed OcaDeviceState by value. An unknown numeric
            // state passes through uncast-checked.
            OcaDeviceManagerStateChangedEventArgs args = new OcaDeviceManagerStateChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Management.OcaDeviceState)state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerStateChangedEventArgs> handler = StateChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.ResetCause" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="resetCause">The reset cause.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnResetCauseChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaResetCause resetCause, OcaPropertyChangeType changeType)
        {
            // The reset cause is cast by value to the managed enum. Values outside the named
            // members are kept as numbers.
            OcaDeviceManagerResetCauseChangedEventArgs args = new OcaDeviceManagerResetCauseChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Management.OcaResetCause)resetCause, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerResetCauseChangedEventArgs> handler = ResetCauseChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.Message" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="message">The message.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnMessageChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* message, OcaPropertyChangeType changeType)
        {
            // The message string is converted before the handler check, so this runs even with no
            // subscribers.
            OcaDeviceManagerMessageChangedEventArgs args = new OcaDeviceManagerMessageChangedEventArgs((OcaSessionID)sessionID, (global::Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (global::Oca.Occ.DataTypes.OcaString)message, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerMessageChangedEventArgs> handler = MessageChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the <see cref="RPC_OcaDeviceManager.Managers" /> event is raised by the device.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="managers">The managers.</param>
        /// <param name="changeType">The change type.</param>
        /// <seealso cref="OcaPropertyChangeType" />
        protected unsafe void OnManagersChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaDeviceManagerProxyManagerDescriptorList* managers, OcaPropertyChangeType changeType)
        {
            // Unlike the other handlers, each argument is converted into its own local before the
            // args are built.
            OcaSessionID session = (OcaSessionID)sessionID;
            global::Oca.Occ.DataTypes.OcaBlob subscriptionContext = (global::Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo emitter = (OcaONo)emitterONo;
            // The list pointer is reinterpreted as a NativeManagerDescriptorVector pointer, and
            // the converter turns it into a read-only collection. Subscribers cannot modify the
            // managers list they receive.
            ReadOnlyCollection<Oca.Occ.DataTypes.Management.OcaManagerDescriptor> managerDescriptors = ManagerDescriptorConverter.ConvertNativeToManaged((global::OcaNative.NativeManagerDescriptorVector*)managers);
            OcaDeviceManagerManagersChangedEventArgs args = new OcaDeviceManagerManagersChangedEventArgs(session, subscriptionContext, emitter, managerDescriptors, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Local delegate copy, as in the other handlers.
            EventHandler<OcaDeviceManagerManagersChangedEventArgs> handler = ManagersChanged;
            if(null != handler)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Internal method to raise the <see cref="DeviceNameChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="deviceName">The device name.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnDeviceNameChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* deviceName, OcaPropertyChangeType changeType)
        {
            // This is an assembly-internal entry point to the protected handler. The arguments are
            // forwarded unchanged.
            this.OnDeviceNameChanged(sessionID, context, emitterONo, deviceName, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="DeviceRoleChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="deviceRole">The device role.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnDeviceRoleChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* deviceRole, OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnDeviceRoleChanged.
            this.OnDeviceRoleChanged(sessionID, context, emitterONo, deviceRole, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="UserInventoryCodeChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="userInventoryCode">The user inventory code.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnUserInventoryCodeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* userInventoryCode, OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnUserInventoryCodeChanged.
            this.OnUserInventoryCodeChanged(sessionID, context, emitterONo, userInventoryCode, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="EnabledChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnEnabledChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool enabled, OcaPropertyChangeType changeType)
        {
            // The bool keeps its one-byte marshaling here as well, matching OnEnabledChanged.
            this.OnEnabledChanged(sessionID, context, emitterONo, enabled, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="StateChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="state">The state.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaDeviceState state, OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnStateChanged.
            this.OnStateChanged(sessionID, context, emitterONo, state, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="ResetCauseChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="resetCause">The reset cause.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnResetCauseChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaResetCause resetCause, OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnResetCauseChanged.
            this.OnResetCauseChanged(sessionID, context, emitterONo, resetCause, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="MessageChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="message">The message.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnMessageChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* message, OcaPropertyChangeType changeType)
        {
            // Forwards unchanged to the protected OnMessageChanged.
            this.OnMessageChanged(sessionID, context, emitterONo, message, changeType);
        }

        /// <summary>
        /// Internal method to raise the <see cref="ManagersChanged" /> event.
        /// </summary>
        /// <param name="sessionID">The remote session identifier.</param>
        /// <param name="context">The subscription context.</param>
        /// <param name="emitterONo">The ONo of the object that raised the event.</param>
        /// <param name="managers">The managers.</param>
        /// <param name="changeType">The change type.</param>
        internal unsafe void InternalOnManagersChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaDeviceManagerProxyManagerDescriptorList* managers, OcaPropertyChangeType changeType)
        {
            // Forwards the raw native list. Conversion happens in OnManagersChanged.
            this.OnManagersChanged(sessionID, context, emitterONo, managers, changeType);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="isDisposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // The attribute lets these try/finally blocks handle corrupted-state exceptions, so
            // base.Dispose still runs when cleanup fails that way.
            if(isDisposing)
            {
                // base.Dispose sits in finally, so the base releases its resources even if Cleanup
                // throws.
                try { this.Cleanup(); }
                finally { base.Dispose(true); }
            }
            else
            {
                // The non-disposing path calls CleanupManaged directly, bypassing the m_bDisposed
                // flag, and still always reaches base.Dispose(false).
                try { this.CleanupManaged(); }
                finally { base.Dispose(false); }
            }
        }
    }
}
