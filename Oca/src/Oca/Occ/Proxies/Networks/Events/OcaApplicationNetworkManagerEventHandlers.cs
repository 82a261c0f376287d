/*
 * Turns property-change callbacks for an application network object into managed .NET events. Each
 * of the six properties has a private backing delegate, public add/remove accessors that lock on
 * the handler instance, and a raise_ method. The On* methods take native arguments, convert them
 * to managed OCA types and invoke the subscribers with this handler as sender. The internal
 * InternalOn* methods let other code in the assembly reach those protected On* methods. Two
 * event-argument types carry the new service ID or system interface list, and Dispose calls
 * ReleaseNative once on explicit disposal.
 */
namespace Oca.Occ.Proxies.Networks.Events
{
    /// <summary>
    /// Event data for a change of the service ID. The changed value is exposed as Name, and
    /// session, context, emitter object number and change type go to the base
    /// PropertyChangedEventArgs.
    /// </summary>
    public class OcaApplicationNetworkServiceIDChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID m_name;

        /// <summary>
        /// Returns whatever the constructor stored, which may be null since the constructor does
        /// not check it.
        /// </summary>
        public Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID Name { get { return m_name;} }

        /// <summary>
        /// Internal so that only code in this assembly, such as OnServiceIDChanged, can create it;
        /// the name is stored by reference as given.
        /// </summary>
        internal OcaApplicationNetworkServiceIDChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID,
                                                       Oca.Occ.DataTypes.OcaBlob context,
                                                       Oca.Occ.DataTypes.Framework.OcaONo emitterONo, 
                                                       Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID name, 
                                                       Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_name = name;
        }
    }

    /// <summary>
    /// Event data for a change of the system interface list, passed as a read-only collection of
    /// interface descriptors.
    /// </summary>
    public class OcaApplicationNetworkSystemInterfacesChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor> m_interfaces;

        public System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor> SystemInterfaces { get { return m_interfaces;} }

        internal OcaApplicationNetworkSystemInterfacesChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID,
                                                       Oca.Occ.DataTypes.OcaBlob context,
                                                       Oca.Occ.DataTypes.Framework.OcaONo emitterONo, 
                                                       System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceDescriptor>  interfaces, 
                                                       Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Keeps the collection reference as passed; OnSystemInterfacesChanged supplies the one
            // returned by ConvertNativeToManaged.
            m_interfaces = interfaces;
        }
    }

    public partial class OcaApplicationNetworkEventHandler : Oca.Occ.Proxies.Events.OcaRootEventHandler
    {
        /// <summary>
        /// Set by DisposeManaged so that a second explicit Dispose does not call ReleaseNative
        /// again.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Pointer to the native event handler; the base class sees it as an OcaRoot* through the
        /// Native override.
        /// </summary>
        private unsafe global::OcaNative.OcaApplicationNetworkProxy.EventHandler* m_native;

        //"LabelChanged" event
        private event System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs> LabelChangedEvent;        
        /// <summary>
        /// The accessors carry MethodImplOptions.Synchronized, so each add or remove holds the lock
        /// on this instance while Delegate.Combine or Delegate.Remove builds a new delegate.
        /// Removing a handler that was never added leaves the list unchanged. The same pattern
        /// repeats for the other five events.
        /// </summary>
        public event System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs> LabelChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { LabelChangedEvent = (System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs>)System.Delegate.Combine(LabelChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { LabelChangedEvent = (System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs>)System.Delegate.Remove(LabelChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_LabelChanged(object sender, OcaApplicationNetworkLabelChangedEventArgs e)
        {
            // Copies the delegate to a local so that a remove on another thread between the null
            // check and the call cannot make the invocation hit null.
            System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs>  ev = LabelChangedEvent;
            if (null != ev)
            {
                // Subscribers run on the calling thread in subscription order; an exception from
                // one stops the rest and propagates to the caller.
                ev(sender, e);
            }
        }        
        
        //"OwnerChanged" event
        private event System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs> OwnerChangedEvent;        
        public event System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs> OwnerChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { OwnerChangedEvent = (System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs>)System.Delegate.Combine(OwnerChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { OwnerChangedEvent = (System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs>)System.Delegate.Remove(OwnerChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_OwnerChanged(object sender, OcaApplicationNetworkOwnerChangedEventArgs e)
        {
            System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs>  ev = OwnerChangedEvent;
            if (null != ev)
            {
                ev(sender, e);
            }
        }        
        
        //"ServiceIDChanged" event
        private event System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs> ServiceIDChangedEvent;        
        public event System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs> ServiceIDChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { ServiceIDChangedEvent = (System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs>)System.Delegate.Combine(ServiceIDChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { ServiceIDChangedEvent = (System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs>)System.Delegate.Remove(ServiceIDChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_ServiceIDChanged(object sender, OcaApplicationNetworkServiceIDChangedEventArgs e)
        {
            System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs>  ev = ServiceIDChangedEvent;
            if (null != ev)
            {
                ev(sender, e);
            }
        }
        
        //"SystemInterfacesChanged" event
        private event System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs> SystemInterfacesChangedEvent;        
        /// <summary>
        /// Subscribers to this event receive the interface list already converted to a
        /// ReadOnlyCollection, not the native list.
        /// </summary>
        public event System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs> SystemInterfacesChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { SystemInterfacesChangedEvent = (System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs>)System.Delegate.Combine(SystemInterfacesChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { SystemInterfacesChangedEvent = (System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs>)System.Delegate.Remove(SystemInterfacesChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_SystemInterfacesChanged(object sender, OcaApplicationNetworkSystemInterfacesChangedEventArgs e)
        {
            System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs>  ev = SystemInterfacesChangedEvent;
            if (null != ev)
            {
                ev(sender, e);
            }
        }

        //"StateChanged" event
        private event System.EventHandler<OcaApplicationNetworkStateChangedEventArgs> StateChangedEvent;        
        public event System.EventHandler<OcaApplicationNetworkStateChangedEventArgs> StateChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { StateChangedEvent = (System.EventHandler<OcaApplicationNetworkStateChangedEventArgs>)System.Delegate.Combine(StateChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { StateChangedEvent = (System.EventHandler<OcaApplicationNetworkStateChangedEventArgs>)System.Delegate.Remove(StateChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_StateChanged(object sender, OcaApplicationNetworkStateChangedEventArgs e)
        {
            System.EventHandler<OcaApplicationNetworkStateChangedEventArgs>  ev = StateChangedEvent;
            if (null != ev)
            {
                ev(sender, e);
            }
        }
        
        //"ErrorCodeChanged" event
        private event System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs> ErrorCodeChangedEvent;        
        public event System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs> ErrorCodeChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { ErrorCodeChangedEvent = (System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs>)System.Delegate.Combine(ErrorCodeChangedEvent, value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { ErrorCodeChangedEvent = (System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs>)System.Delegate.Remove(ErrorCodeChangedEvent, value); } } 
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_ErrorCodeChanged(object sender, OcaApplicationNetworkErrorCodeChangedEventArgs e)
        {
            System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs>  ev = ErrorCodeChangedEvent;
            if (null != ev)
            {
                ev(sender, e);
            }
        }
        /// <summary>
        /// Reinterprets the handler pointer as OcaRoot* for the base class; the address itself does
        /// not change.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        //"LabelChanged" event handler
        protected unsafe void OnLabelChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* label, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The session ID is converted before the subscriber check, while the event data is
            // built only if someone is subscribed.
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            // Snapshot of the subscribers. If there are none, the native label is never converted
            // and the callback returns with no effect.
            System.EventHandler<OcaApplicationNetworkLabelChangedEventArgs> handler = LabelChangedEvent;
            if (null != handler)
            {
                OcaApplicationNetworkLabelChangedEventArgs e = new OcaApplicationNetworkLabelChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , (Oca.Occ.DataTypes.OcaString)label//converts from c++ 'OcaString' to c# 'OcaString'
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                // The sender is this handler object, not a proxy.
                handler(this, e);
            }
        }
        
        //"OwnerChanged" event handler
        protected unsafe void OnOwnerChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint owner, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            System.EventHandler<OcaApplicationNetworkOwnerChangedEventArgs> handler = OwnerChangedEvent;
            if (null != handler)
            {
                // The raw owner number is reinterpreted as an OcaONo, the same conversion used for
                // the emitter number.
                OcaApplicationNetworkOwnerChangedEventArgs e = new OcaApplicationNetworkOwnerChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , (Oca.Occ.DataTypes.Framework.OcaONo)owner//converts from c++ 'typedef oca::No OcaONo' to c# 'OcaONo'
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                handler(this, e);
            }
        }
        
                //"ServiceIDChanged" event handler
        protected unsafe void OnServiceIDChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkServiceID* name, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            System.EventHandler<OcaApplicationNetworkServiceIDChangedEventArgs> handler = ServiceIDChangedEvent;
            if (null != handler)
            {
                // The native service ID pointer is turned into the managed type through its
                // explicit conversion before it goes into the event data.
                OcaApplicationNetworkServiceIDChangedEventArgs e = new OcaApplicationNetworkServiceIDChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , (Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID)name//converts from c++ 'OcaApplicationNetworkServiceID' to c# 'OcaApplicationNetworkServiceID'
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                handler(this, e);
            }
        }

        //"SystemInterfacesChanged" event handler
        protected unsafe void OnSystemInterfacesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkProxySystemInterfaceList* interfaces, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            System.EventHandler<OcaApplicationNetworkSystemInterfacesChangedEventArgs> handler = SystemInterfacesChangedEvent;
            if (null != handler)
            {
                // ConvertNativeToManaged turns the native interface list into the
                // ReadOnlyCollection the event data expects. This conversion only happens when at
                // least one subscriber exists.
                OcaApplicationNetworkSystemInterfacesChangedEventArgs e = new OcaApplicationNetworkSystemInterfacesChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , Oca.Occ.DataTypes.OcaApplicationNetworkProxySystemInterfaceList.ConvertNativeToManaged(interfaces)//converts from c++ 'OcaApplicationNetworkProxySystemInterfaceList' to c# 'OcaMap<OcaUint32, OcaNetworkSystemInterfaceDescriptor>', converting to a ReadOnlyCollection;
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                handler(this, e);
            }
        }

        //"StateChanged" event handler
        protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkState state, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            System.EventHandler<OcaApplicationNetworkStateChangedEventArgs> handler = StateChangedEvent;
            if (null != handler)
            {
                // The native state enumeration value is cast to the managed enumeration.
                OcaApplicationNetworkStateChangedEventArgs e = new OcaApplicationNetworkStateChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , (Oca.Occ.DataTypes.Network.OcaApplicationNetworkState)state//converts from c++ 'OcaApplicationNetworkState' to c# 'OcaApplicationNetworkState'
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                handler(this, e);
            }
        }
        
        //"ErrorCodeChanged" event handler
        protected unsafe void OnErrorCodeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort errorCode, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID modSessionID = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;

            System.EventHandler<OcaApplicationNetworkErrorCodeChangedEventArgs> handler = ErrorCodeChangedEvent;
            if (null != handler)
            {
                // The 16-bit error code is wrapped as an OcaUint16.
                OcaApplicationNetworkErrorCodeChangedEventArgs e = new OcaApplicationNetworkErrorCodeChangedEventArgs(
                    modSessionID
                    , (Oca.Occ.DataTypes.OcaBlob)context
                    , (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo
                    , (Oca.Occ.DataTypes.OcaUint16)errorCode//converts from c++ 'OcaUint16' to c# 'OcaUint16'
                    , (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType
                );
                handler(this, e);
            }
        }
        
        /// <summary>
        /// Each InternalOn* method only forwards to the matching protected On* method, so other
        /// code in this assembly can fire the events. All arguments, including native pointers,
        /// pass through unchanged.
        /// </summary>
        internal unsafe void InternalOnLabelChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* label, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnLabelChanged(sessionID, context, emitterONo, label, changeType);
        }
        internal unsafe void InternalOnOwnerChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint owner, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnOwnerChanged(sessionID, context, emitterONo, owner, changeType);
        }
        internal unsafe void InternalOnServiceIDChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkServiceID* name, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnServiceIDChanged(sessionID, context, emitterONo, name, changeType);
        }

        internal unsafe void InternalOnSystemInterfacesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkProxySystemInterfaceList* interfaces, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSystemInterfacesChanged(sessionID, context, emitterONo, interfaces, changeType);
        }

        internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaApplicationNetworkState state, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnStateChanged(sessionID, context, emitterONo, state, changeType);
        }
        internal unsafe void InternalOnErrorCodeChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort errorCode, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnErrorCodeChanged(sessionID, context, emitterONo, errorCode, changeType);
        }        

        /// <summary>
        /// Calls ReleaseNative at most once across repeated explicit disposals. If ReleaseNative
        /// throws, the flag stays false and the exception reaches Dispose, whose finally block
        /// still runs base.Dispose(true).
        /// </summary>
        private void DisposeManaged()
        {
            if (false == m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// The disposing flag separates explicit disposal, which goes through DisposeManaged and
        /// the m_bDisposed guard, from finalization, which releases directly. In both branches the
        /// base cleanup sits in a finally block.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The return after this block keeps the finalizer branch below from also running.
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
                // The finalizer path calls ReleaseNative directly and neither reads nor sets
                // m_bDisposed.
                ReleaseNative();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
