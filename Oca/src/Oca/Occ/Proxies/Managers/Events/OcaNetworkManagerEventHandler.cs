/*
 * Turns native property-change callbacks for the network manager into managed events. The internal
 * InternalOn methods forward to the protected On methods, which convert the session ID, context
 * blob, emitter object number, native object-number list and change type into one
 * OcaNetworkManagerNetworksChangedEventArgs and invoke either the NetworksChanged or the
 * StreamNetworksChanged subscribers. Subscriptions change under the instance lock, and each raise
 * copies the delegate field to a local first, so an unsubscribe between the null check and the
 * call cannot lead to invoking null. Disposal runs this class's cleanup and then the base disposal
 * even if that cleanup throws.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaNetworkManagerEventHandler : OcaManagerEventHandler
    {
        /// <summary>
        /// Guards only the managed dispose path, so DisposeUnmanaged runs at most once through
        /// Dispose(true); the path with false does not check it.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        private bool m_bDisposed;

        /// <summary>
        /// Native event-handler object, handed to the base class through Native by a plain pointer
        /// cast.
        /// </summary>
        private unsafe global::OcaNative.OcaNetworkManagerProxy.EventHandler* m_native;


        #region OcaNetworkManager's Event 'NetworksChanged'

        EventHandler<OcaNetworkManagerNetworksChangedEventArgs> m_NetworksChanged;

        public event EventHandler<OcaNetworkManagerNetworksChangedEventArgs> NetworksChanged
        {
            // Synchronized locks on this instance, so two concurrent add or remove calls cannot
            // overwrite each other's result when rebuilding the immutable delegate list.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combine returns value itself when the field is null, so the first subscription
                // needs no special case.
                m_NetworksChanged = (EventHandler<OcaNetworkManagerNetworksChangedEventArgs>)Delegate.Combine(m_NetworksChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Remove drops the last matching occurrence and leaves the field null once the
                // final handler is gone, which both raise paths check for.
                m_NetworksChanged = (EventHandler<OcaNetworkManagerNetworksChangedEventArgs>)Delegate.Remove(m_NetworksChanged, value);
            }
        }

        /// <summary>
        /// Lets derived code fire NetworksChanged with any sender; the local copy keeps the null
        /// check and the call on the same delegate.
        /// </summary>
        [SpecialName]
        protected void raise_NetworksChanged(object sender, OcaNetworkManagerNetworksChangedEventArgs e)
        { EventHandler<OcaNetworkManagerNetworksChangedEventArgs> inst = m_NetworksChanged; if (null != inst) inst(sender, e); }
        #endregion

        #region OcaNetworkManager's Event 'StreamNetworksChanged'

        /// <summary>
        /// Separate subscriber list for stream networks; it reuses the same event-args type, so
        /// handlers read Networks in both cases.
        /// </summary>
        EventHandler<OcaNetworkManagerNetworksChangedEventArgs> m_StreamNetworksChanged;

        public event EventHandler<OcaNetworkManagerNetworksChangedEventArgs> StreamNetworksChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_StreamNetworksChanged = (EventHandler<OcaNetworkManagerNetworksChangedEventArgs>)Delegate.Combine(m_StreamNetworksChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_StreamNetworksChanged = (EventHandler<OcaNetworkManagerNetworksChangedEventArgs>)Delegate.Remove(m_StreamNetworksChanged, value);
            }
        }

        /// <summary>
        /// Same pattern as raise_NetworksChanged, reading the stream-network subscriber list
        /// instead.
        /// </summary>
        [SpecialName]
        protected void raise_StreamNetworksChanged(object sender, OcaNetworkManagerNetworksChangedEventArgs e)
        { EventHandler<OcaNetworkManagerNetworksChangedEventArgs> inst = m_StreamNetworksChanged; if (null != inst) inst(sender, e); }
        #endregion


        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            // The base class sees the stored handler pointer as the generic root type.
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }


        /// <summary>
        /// All conversion runs before the subscriber check, so the native list is turned into a
        /// managed collection even when nobody is subscribed.
        /// </summary>
        protected unsafe void OnNetworksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkManagerProxyONoList* networks, global::OcaNative.OcaPropertyChangeType changeType)
        {
            #region Convert from native to managed
            OcaSessionID managedSessionID = sessionID;
            EventHandler<OcaNetworkManagerNetworksChangedEventArgs> inst0;
            OcaNetworkManagerNetworksChangedEventArgs managedE0;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> managedP0;
            OcaONo managedP1_emitterONo = emitterONo;
            OcaBlob managedP1_context = (OcaBlob)context;

            // The proxy-specific list pointer is reinterpreted as NativeONoList so the shared
            // converter can build the read-only collection of object numbers.
            managedP0 = ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)networks);

            managedE0 = new OcaNetworkManagerNetworksChangedEventArgs(managedSessionID, managedP1_context, managedP1_emitterONo, managedP0, (OcaPropertyChangeType)changeType);

            inst0 = m_NetworksChanged;
            if (null != inst0) inst0(this, managedE0);
            #endregion
        }

        /// <summary>
        /// Mirrors OnNetworksChanged step for step; only the delegate field read at the end
        /// differs.
        /// </summary>
        protected unsafe void OnStreamNetworksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkManagerProxyONoList* networks, global::OcaNative.OcaPropertyChangeType changeType)
        {
            #region Convert from native to managed
            OcaSessionID managedSessionID = sessionID;
            EventHandler<OcaNetworkManagerNetworksChangedEventArgs> inst0;
            OcaNetworkManagerNetworksChangedEventArgs managedE0;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> managedP0;
            OcaONo managedP1_emitterONo = emitterONo;
            OcaBlob managedP1_context = (OcaBlob)context;

            managedP0 = ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)networks);

            managedE0 = new OcaNetworkManagerNetworksChangedEventArgs(managedSessionID, managedP1_context, managedP1_emitterONo, managedP0, (OcaPropertyChangeType)changeType);

            inst0 = m_StreamNetworksChanged;
            if (null != inst0) inst0(this, managedE0);
            #endregion
        }

        /// <summary>
        /// Internal entry point that lets code elsewhere in this assembly reach the protected
        /// handler without making it public.
        /// </summary>
        internal unsafe void InternalOnNetworksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkManagerProxyONoList* networks, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnNetworksChanged(sessionID, context, emitterONo, networks, changeType);
        }

        internal unsafe void InternalOnStreamNetworksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkManagerProxyONoList* networks, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnStreamNetworksChanged(sessionID, context, emitterONo, networks, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                // The finally makes base.Dispose(true) run even if this class's own cleanup
                // throws.
                try
                {
                    DisposeManaged();
                }
                finally
                { base.Dispose(true); }
            }
            else
            {
                // Same ordering for the path with false: local unmanaged cleanup first, then the
                // base class in every case.
                try
                {
                    DisposeUnmanaged();
                }
                finally
                { base.Dispose(false); }
            }
        }

        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                // The managed path reuses the unmanaged cleanup, so both dispose paths release the
                // same native state.
                DisposeUnmanaged();
            }

            m_bDisposed = true;
        }
    }
}
