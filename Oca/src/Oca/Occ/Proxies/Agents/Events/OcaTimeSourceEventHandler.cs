using Oca.Occ.DataTypes;
using System;
using Oca.Occ.DataTypes.Clocking;

namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaTimeSourceEventHandler : OcaAgentEventHandler
    {
        /// <summary>
        /// Set once DisposeManaged has run without throwing, so later explicit disposals skip
        /// DisposeUnmanaged.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Handed to the base class through Native as an OcaRoot* pointer.
        /// </summary>
        private unsafe global::OcaNative.OcaTimeSourceProxy.EventHandler* m_native;

        /// <summary>
        /// Runs DisposeUnmanaged only on the first call. If DisposeUnmanaged throws, the flag stays
        /// false and the next call tries again.
        /// </summary>
        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                DisposeUnmanaged();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Event handler delegate for the PCO_AvailabilityChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceAvailabilityChangedEventArgs> AvailabilityChanged;

        /// <summary>
        /// Event handler delegate for the PCO_ProtocolChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceProtocolChangedEventArgs> ProtocolChanged;

        /// <summary>
        /// Event handler delegate for the PCO_ParametersChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceParametersChangedEventArgs> ParametersChanged;

        /// <summary>
        /// Event handler delegate for the PCO_ReferenceTypeChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceReferenceTypeChangedEventArgs> ReferenceTypeChanged;

        /// <summary>
        /// Event handler delegate for the PCO_ReferenceIDChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceReferenceIDChangedEventArgs> ReferenceIDChanged;

        /// <summary>
        /// Event handler delegate for the PCO_SyncStatusChanged event.
        /// </summary>
        public event System.EventHandler<OcaTimeSourceSyncStatusChangedEventArgs> SyncStatusChanged;


        /// <summary>
        /// Gets the native object.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // This is a plain pointer cast with no conversion or check, so a null m_native
                // gives a null OcaRoot*.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }


        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="availability">OcaTimeSourceAvailability: the new value for the Availability property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnAvailabilityChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeSourceAvailability availability, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The arguments are built before the subscriber check, so every casted value is
            // converted on each notice even when nobody listens.
            OcaTimeSourceAvailabilityChangedEventArgs e = new OcaTimeSourceAvailabilityChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.Clocking.OcaTimeSourceAvailability)availability, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // The delegate is copied to a local so that an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            EventHandler<OcaTimeSourceAvailabilityChangedEventArgs> availabilityChanged = AvailabilityChanged;
            if(availabilityChanged != null)
            {
                // Subscribers run synchronously on the thread that delivered the notice, in
                // subscription order. An exception from one subscriber skips the rest and
                // propagates back to the caller.
                availabilityChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="protocol">OcaTimeProtocol: the new value for the Protocol property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnProtocolChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeProtocol protocol, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaTimeSourceProtocolChangedEventArgs e = new OcaTimeSourceProtocolChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.Clocking.OcaTimeProtocol)protocol, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaTimeSourceProtocolChangedEventArgs> protocolChanged = ProtocolChanged;
            if(protocolChanged != null)
            {
                protocolChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="parameters">OcaSDPString: the new value for the Parameters property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnParametersChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSDPString* parameters, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The native SDP string pointer is cast to its managed wrapper here, while the pointer
            // is still in hand during this call.
            OcaTimeSourceParametersChangedEventArgs e = new OcaTimeSourceParametersChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.Network.MediaCoding.OcaSDPString)parameters, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaTimeSourceParametersChangedEventArgs> parametersChanged = ParametersChanged;
            if(parametersChanged != null)
            {
                parametersChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="referenceType">OcaTimeReferenceType: the new value for the ReferenceType property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnReferenceTypeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeReferenceType referenceType, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaTimeSourceReferenceTypeChangedEventArgs e = new OcaTimeSourceReferenceTypeChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.Clocking.OcaTimeReferenceType)referenceType, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaTimeSourceReferenceTypeChangedEventArgs> referenceTypeChanged = ReferenceTypeChanged;
            if(referenceTypeChanged != null)
            {
                referenceTypeChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="id">OcaString: the new value for the ID property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnReferenceIDChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* id, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The native string pointer is cast to the managed OcaString here, in the same way as
            // the parameters pointer above.
            OcaTimeSourceReferenceIDChangedEventArgs e = new OcaTimeSourceReferenceIDChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.OcaString)id, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaTimeSourceReferenceIDChangedEventArgs> referenceIDChanged = ReferenceIDChanged;
            if(referenceIDChanged != null)
            {
                referenceIDChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="syncStatus">OcaTimeSourceSyncStatus: the new value for the SyncStatus property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnSyncStatusChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeSourceSyncStatus syncStatus, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaTimeSourceSyncStatusChangedEventArgs e = new OcaTimeSourceSyncStatusChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, (DataTypes.Clocking.OcaTimeSourceSyncStatus)syncStatus, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaTimeSourceSyncStatusChangedEventArgs> syncStatusChanged = SyncStatusChanged;
            if (syncStatusChanged != null)
            {
                syncStatusChanged(this, e);
            }
        }

        /// <summary>
        /// These internal forwarders let code in this assembly reach the protected On methods.
        /// Arguments, including the native pointers, are passed through unchanged.
        /// </summary>
        internal unsafe void InternalOnAvailabilityChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeSourceAvailability availability, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnAvailabilityChanged(sessionID, context, emitterONo, availability, changeType);
        }
        internal unsafe void InternalOnProtocolChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeProtocol protocol, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnProtocolChanged(sessionID, context, emitterONo, protocol, changeType);
        }
        internal unsafe void InternalOnParametersChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSDPString* parameters, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnParametersChanged(sessionID, context, emitterONo, parameters, changeType);
        }
        internal unsafe void InternalOnReferenceTypeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeReferenceType referenceType, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnReferenceTypeChanged(sessionID, context, emitterONo, referenceType, changeType);
        }
        internal unsafe void InternalOnReferenceIDChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* id, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnReferenceIDChanged(sessionID, context, emitterONo, id, changeType);
        }
        internal unsafe void InternalOnSyncStatusChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTimeSourceSyncStatus syncStatus, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSyncStatusChanged(sessionID, context, emitterONo, syncStatus, changeType);
        }
        /// <summary>
        /// This attribute lets corrupted-state exceptions, such as access violations raised in
        /// native code, reach this method, which the runtime otherwise withholds from managed code.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal goes through DisposeManaged and its flag. The finalizer path below
            // calls DisposeUnmanaged directly instead.
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                    // This return skips the finalizer branch below. The finally block still runs
                    // base.Dispose(true) first.
                    return;
                }
                finally
                {
                    // This runs even if DisposeManaged throws, so the base class always releases
                    // its part. The exception then continues to the caller.
                    base.Dispose(true);
                }
            }
            // Reached only when disposing is false, that is, on the finalizer path.
            try
            {
                DisposeUnmanaged();
                return;
            }
            finally
            {
                // base.Dispose(false) runs whether or not DisposeUnmanaged throws.
                base.Dispose(false);
            }
        }
    }
}
