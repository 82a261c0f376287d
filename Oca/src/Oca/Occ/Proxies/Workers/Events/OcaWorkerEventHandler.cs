/*
 * Turns native property-change notifications for a worker into .NET events for five properties:
 * the enabled flag, ports, label, owner and latency. For each property, an internal InternalOn
 * method forwards the native arguments to a protected On method. That method converts them into an
 * event-args object and invokes the matching delegate field with this handler as sender. The
 * raise_ methods let subclasses fire the same events with their own sender and args. Each
 * event-args class extends PropertyChangedEventArgs and adds one read-only value, and the actuator
 * handlers derive from this class and chain their disposal to it.
 */
namespace Oca.Occ.Proxies.Workers.Events
{
    using System;
    using System.Runtime.InteropServices;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Enabled-state change. The new flag is stored once in the constructor and exposed read-only.
    /// </summary>
    public class OcaWorkerEnabledChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaBoolean m_enabled;

        public OcaBoolean Enabled
        {
            get { return m_enabled; }
        }


        /// <summary>
        /// Internal, so only code in this assembly, such as OnEnabledChanged, can build these args.
        /// </summary>
        internal OcaWorkerEnabledChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaBoolean enabled,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_enabled = enabled;
        }
    }

    /// <summary>
    /// Ports change carrying the new port list as a ReadOnlyCollection, so subscribers cannot add
    /// or remove entries through it.
    /// </summary>
    public class OcaWorkerPortsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// Set once in the constructor to whatever reference the caller passed.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<OcaPort> m_ports;

        public System.Collections.ObjectModel.ReadOnlyCollection<OcaPort> Ports
        {
            get { return m_ports; }
        }


        /// <summary>
        /// Stores the collection reference as passed; no copy is made here.
        /// </summary>
        internal OcaWorkerPortsChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            System.Collections.ObjectModel.ReadOnlyCollection<OcaPort> ports,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_ports = ports;
        }
    }

    /// <summary>
    /// Label change carrying the new label as an OcaString.
    /// </summary>
    public class OcaWorkerLabelChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaString m_label;

        public OcaString Label
        {
            get { return m_label; }
        }


        internal OcaWorkerLabelChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaString label,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_label = label;
        }
    }

    /// <summary>
    /// Owner change. The owner is an object number, the same type as the emitter's.
    /// </summary>
    public class OcaWorkerOwnerChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaONo m_owner;

        public OcaONo Owner
        {
            get { return m_owner; }
        }


        internal OcaWorkerOwnerChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaONo owner,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_owner = owner;
        }
    }

    /// <summary>
    /// Latency change carrying the new latency as an OcaTimeInterval.
    /// </summary>
    public class OcaWorkerLatencyChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaTimeInterval m_latency;

        public OcaTimeInterval Latency
        {
            get { return m_latency; }
        }


        internal OcaWorkerLatencyChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaTimeInterval latency,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_latency = latency;
        }
    }
    public partial class OcaWorkerEventHandler : OcaRootEventHandler
    {
        /// <summary>
        /// One multicast delegate per event, where null means no subscribers. Each field is read by
        /// both its raise_ method and its On method.
        /// </summary>
        EventHandler<OcaWorkerEnabledChangedEventArgs> m_EnabledChangedHandlers;
        EventHandler<OcaWorkerPortsChangedEventArgs> m_PortsChangedHandlers;
        EventHandler<OcaWorkerLabelChangedEventArgs> m_LabelChangedHandlers;
        EventHandler<OcaWorkerOwnerChangedEventArgs> m_OwnerChangedHandlers;
        EventHandler<OcaWorkerLatencyChangedEventArgs> m_LatencyChangedHandlers;




        public event EventHandler<OcaWorkerEnabledChangedEventArgs> EnabledChanged
        {
            // Synchronized locks on this handler instance. All five events' add and remove
            // accessors share that lock, so subscriptions to different events also wait on each
            // other.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_EnabledChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_EnabledChangedHandlers -= value; }
        }
        /// <summary>
        /// Calls subscribers with whatever sender and args the caller passes, and does nothing when
        /// there are none.
        /// </summary>
        protected void raise_EnabledChanged(
            object sender,
            OcaWorkerEnabledChangedEventArgs args
            )
        {
            // Taking a local copy keeps the check and the call on the same delegate even if
            // another thread unsubscribes in between.
            var l_Handler = m_EnabledChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }

        public event EventHandler<OcaWorkerPortsChangedEventArgs> PortsChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_PortsChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_PortsChangedHandlers -= value; }
        }
        /// <summary>
        /// Port-list counterpart of raise_EnabledChanged. The args' Ports collection reaches every
        /// subscriber as the same instance.
        /// </summary>
        protected void raise_PortsChanged(
            object sender,
            OcaWorkerPortsChangedEventArgs args
            )
        {
            var l_Handler = m_PortsChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }

        /// <summary>
        /// Label subscriptions share the instance lock with the other four events.
        /// </summary>
        public event EventHandler<OcaWorkerLabelChangedEventArgs> LabelChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_LabelChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_LabelChangedHandlers -= value; }
        }
        /// <summary>
        /// Lets subclasses report a label change with their own sender; it is a no-op without
        /// subscribers.
        /// </summary>
        protected void raise_LabelChanged(
            object sender,
            OcaWorkerLabelChangedEventArgs args
            )
        {
            var l_Handler = m_LabelChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }

        public event EventHandler<OcaWorkerOwnerChangedEventArgs> OwnerChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_OwnerChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_OwnerChangedHandlers -= value; }
        }
        /// <summary>
        /// Handlers run in subscription order on the calling thread, and an exception from one
        /// stops the rest from running.
        /// </summary>
        protected void raise_OwnerChanged(
            object sender,
            OcaWorkerOwnerChangedEventArgs args
            )
        {
            var l_Handler = m_OwnerChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }

        public event EventHandler<OcaWorkerLatencyChangedEventArgs> LatencyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_LatencyChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_LatencyChangedHandlers -= value; }
        }
        /// <summary>
        /// Latency counterpart; the args and sender go to subscribers untouched.
        /// </summary>
        protected void raise_LatencyChanged(
            object sender,
            OcaWorkerLatencyChangedEventArgs args
            )
        {
            var l_Handler = m_LatencyChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }


        /// <summary>
        /// Disposal flag for this level only; derived handlers keep their own.
        /// </summary>
        bool m_bDisposed = false;
        /// <summary>
        /// Pointer to the native worker event handler. Native returns it cast to the root pointer
        /// type that the base works with.
        /// </summary>
        unsafe global::OcaNative.OcaWorkerProxy.EventHandler* m_native;
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// Converts each native argument by cast: session to OcaSessionID, the context pointer to
        /// OcaBlob, the emitter number to OcaONo, the flag to OcaBoolean and the change type to the
        /// managed enum.
        /// </summary>
        protected unsafe void OnEnabledChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            [MarshalAs(UnmanagedType.U1)] bool enabled,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            // Snapshot of the enabled-change subscribers, taken before any conversion work.
            EventHandler<OcaWorkerEnabledChangedEventArgs> l_Handler = m_EnabledChangedHandlers;

            // Conversion happens only inside this check, so with no subscribers the native values
            // are never converted.
            if (l_Handler != null)
            {
                OcaWorkerEnabledChangedEventArgs l_Args = new OcaWorkerEnabledChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaBoolean)enabled,
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }
        /// <summary>
        /// Ports arrive as a pointer to a native port list rather than as a value.
        /// </summary>
        protected unsafe void OnPortsChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            global::OcaNative.OcaWorkerProxyPortList* ports,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaWorkerPortsChangedEventArgs> l_Handler = m_PortsChangedHandlers;

            if (l_Handler != null)
            {
                // The port list is reinterpreted as a NativeVector pointer and turned into a
                // managed collection by NativeConverter.ConvertNativeToManaged before the args are
                // built.
                OcaWorkerPortsChangedEventArgs l_Args = new OcaWorkerPortsChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    NativeConverter.ConvertNativeToManaged((global::OcaNative.NativeVector*)ports),
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }
        /// <summary>
        /// The label arrives as a pointer to a native OcaString and is cast to the managed
        /// OcaString.
        /// </summary>
        protected unsafe void OnLabelChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            global::OcaNative.OcaString* label,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaWorkerLabelChangedEventArgs> l_Handler = m_LabelChangedHandlers;

            if (l_Handler != null)
            {
                OcaWorkerLabelChangedEventArgs l_Args = new OcaWorkerLabelChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaString)label,
                    (OcaPropertyChangeType)changeType
                    );

                // The sender is this handler, not the proxy or the native object.
                l_Handler(this, l_Args);
            }
        }
        /// <summary>
        /// The owner comes in as a raw uint and is cast to OcaONo the same way as emitterONo.
        /// </summary>
        protected unsafe void OnOwnerChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            uint owner,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaWorkerOwnerChangedEventArgs> l_Handler = m_OwnerChangedHandlers;

            if (l_Handler != null)
            {
                OcaWorkerOwnerChangedEventArgs l_Args = new OcaWorkerOwnerChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaONo)owner,
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }
        /// <summary>
        /// Latency arrives as a float and is cast to OcaTimeInterval, matching the delay handler's
        /// time conversion.
        /// </summary>
        protected unsafe void OnLatencyChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float latency,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaWorkerLatencyChangedEventArgs> l_Handler = m_LatencyChangedHandlers;

            if (l_Handler != null)
            {
                OcaWorkerLatencyChangedEventArgs l_Args = new OcaWorkerLatencyChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaTimeInterval)latency,
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }


        /// <summary>
        /// Internal entry points like this one give assembly code a way to reach the protected On
        /// methods. Each passes its arguments through unchanged.
        /// </summary>
        internal unsafe void InternalOnEnabledChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            [MarshalAs(UnmanagedType.U1)] bool enabled,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnEnabledChanged(
                sessionID,
                context,
                emitterONo,
                enabled,
                changeType
                );
        }


        /// <summary>
        /// Passes the native port-list pointer on as it is. Conversion to a managed collection
        /// happens in OnPortsChanged, and only when there are subscribers.
        /// </summary>
        internal unsafe void InternalOnPortsChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            global::OcaNative.OcaWorkerProxyPortList* ports,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnPortsChanged(
                sessionID,
                context,
                emitterONo,
                ports,
                changeType
                );
        }


        /// <summary>
        /// Forwards the native label pointer to OnLabelChanged without reading it.
        /// </summary>
        internal unsafe void InternalOnLabelChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            global::OcaNative.OcaString* label,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnLabelChanged(
                sessionID,
                context,
                emitterONo,
                label,
                changeType
                );
        }


        /// <summary>
        /// Forwards the raw owner number to OnOwnerChanged.
        /// </summary>
        internal unsafe void InternalOnOwnerChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            uint owner,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnOwnerChanged(
                sessionID,
                context,
                emitterONo,
                owner,
                changeType
                );
        }


        /// <summary>
        /// Forwards the raw float latency to OnLatencyChanged.
        /// </summary>
        internal unsafe void InternalOnLatencyChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float latency,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnLatencyChanged(
                sessionID,
                context,
                emitterONo,
                latency,
                changeType
                );
        }


        /// <summary>
        /// Releases native resources at most once on the explicit path. Later calls find
        /// m_bDisposed already set and only set it again.
        /// </summary>
        private void DisposeManagedResources()
        {
            if (!m_bDisposed)
            {
                DisposeUnmanagedResources();
            }
            // Set after the check, so a second explicit Dispose skips the native release.
            m_bDisposed = true;
        }


        /// <summary>
        /// Disposing true goes through the guarded DisposeManagedResources, while disposing false
        /// calls DisposeUnmanagedResources directly. The finally blocks make sure
        /// OcaRootEventHandler's Dispose runs with the same flag even if this level throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Non-disposing path: the unmanaged release happens here without consulting
                // m_bDisposed.
                try
                {
                    DisposeUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
