/*
 * Bridges native stream network property-change notifications to seven managed events: advertised
 * node ID, system interfaces, source and sink stream connectors, source and sink signal channels,
 * and statistics. Each native callback arrives through an internal InternalOn... method, which
 * forwards to the matching protected On... method. That method converts the session ID, context
 * blob, emitter object number, new value and change type to managed types. It then wraps them in
 * an event-args object and invokes the subscribed delegates with this handler as sender. The event
 * accessors, raise_ methods and On... methods all share the same delegate fields, and Dispose
 * releases the native handler pointer before chaining to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Agents.Events
{
    // OcaStreamNetworkEventHandler
    public partial class OcaStreamNetworkEventHandler : OcaAgentEventHandler
    {
        /// <summary>
        /// Each of these seven fields holds the multicast delegate behind one public event and is
        /// null while that event has no subscribers. The On... and raise_... methods read them
        /// without taking the lock.
        /// </summary>
        private EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs> m_idAdvertisedChanged;
        private EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs> m_systemInterfacesChanged;
        /// <summary>
        /// The source and sink stream connector events share one event-args type but keep separate
        /// delegate lists, so a subscriber to one side is not called for changes on the other.
        /// </summary>
        private EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> m_streamConnectorsSourceChanged;
        private EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> m_streamConnectorsSinkChanged;
        private EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> m_signalChannelsSourceChanged;
        private EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> m_signalChannelsSinkChanged;
        private EventHandler<OcaStreamNetworkStatisticsChangedEventArgs> m_statisticsChanged;
        /// <summary>
        /// Set by Destroy, so a second Dispose(true) does not call ReleaseNative again.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Typed native handler pointer. Native hands it to the base class as an OcaRoot*, so
        /// root-level code works through the common type.
        /// </summary>
        private unsafe global::OcaNative.OcaStreamNetworkProxy.EventHandler* m_native;

        /// <summary>
        /// Calls ReleaseNative only on the first call and then marks the instance disposed. Later
        /// calls just set the flag again.
        /// </summary>
        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs> IDAdvertisedChanged
        {
            // Synchronized takes a lock on this instance for add and remove, so two threads
            // subscribing at once do not overwrite each other's Combine result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_idAdvertisedChanged = (EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs>)Delegate.Combine(m_idAdvertisedChanged, value); }
            // Removing a delegate that was never added leaves the list unchanged. Removing the
            // last one sets the field back to null.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_idAdvertisedChanged = (EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs>)Delegate.Remove(m_idAdvertisedChanged, value); }
        }

        [SpecialName]
        protected void raise_IDAdvertisedChanged(object sender, OcaStreamNetworkIDAdvertisedChangedEventArgs e)
        {
            // Reads the field once into a local, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs> handler = m_idAdvertisedChanged;
            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs> SystemInterfacesChanged
        {
            // All seven events lock the same instance, so subscribing to one briefly blocks
            // subscribing to any other on the same handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_systemInterfacesChanged = (EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs>)Delegate.Combine(m_systemInterfacesChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_systemInterfacesChanged = (EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs>)Delegate.Remove(m_systemInterfacesChanged, value); }
        }

        /// <summary>
        /// Lets a derived class fire SystemInterfacesChanged with event args it built itself and
        /// any sender it chooses, bypassing the native conversion in OnSystemInterfacesChanged.
        /// </summary>
        [SpecialName]
        protected void raise_SystemInterfacesChanged(object sender, OcaStreamNetworkSystemInterfacesChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs> handler = m_systemInterfacesChanged;
            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> StreamConnectorsSourceChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_streamConnectorsSourceChanged = (EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs>)Delegate.Combine(m_streamConnectorsSourceChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_streamConnectorsSourceChanged = (EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs>)Delegate.Remove(m_streamConnectorsSourceChanged, value); }
        }

        [SpecialName]
        protected void raise_StreamConnectorsSourceChanged(object sender, OcaStreamNetworkStreamConnectorsChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> handler = m_streamConnectorsSourceChanged;
            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> StreamConnectorsSinkChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_streamConnectorsSinkChanged = (EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs>)Delegate.Combine(m_streamConnectorsSinkChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_streamConnectorsSinkChanged = (EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs>)Delegate.Remove(m_streamConnectorsSinkChanged, value); }
        }

        [SpecialName]
        protected void raise_StreamConnectorsSinkChanged(object sender, OcaStreamNetworkStreamConnectorsChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> handler = m_streamConnectorsSinkChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Signal channel events mirror the stream connector pair: one args type, with two delegate
        /// lists for source and sink.
        /// </summary>
        public event EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> SignalChannelsSourceChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_signalChannelsSourceChanged = (EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs>)Delegate.Combine(m_signalChannelsSourceChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_signalChannelsSourceChanged = (EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs>)Delegate.Remove(m_signalChannelsSourceChanged, value); }
        }

        [SpecialName]
        protected void raise_SignalChannelsSourceChanged(object sender, OcaStreamNetworkSignalChannelsChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> handler = m_signalChannelsSourceChanged;
            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> SignalChannelsSinkChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_signalChannelsSinkChanged = (EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs>)Delegate.Combine(m_signalChannelsSinkChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_signalChannelsSinkChanged = (EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs>)Delegate.Remove(m_signalChannelsSinkChanged, value); }
        }

        [SpecialName]
        protected void raise_SignalChannelsSinkChanged(object sender, OcaStreamNetworkSignalChannelsChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> handler = m_signalChannelsSinkChanged;
            if (handler != null)
                handler(sender, e);
        }

        public event EventHandler<OcaStreamNetworkStatisticsChangedEventArgs> StatisticsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_statisticsChanged = (EventHandler<OcaStreamNetworkStatisticsChangedEventArgs>)Delegate.Combine(m_statisticsChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_statisticsChanged = (EventHandler<OcaStreamNetworkStatisticsChangedEventArgs>)Delegate.Remove(m_statisticsChanged, value); }
        }

        [SpecialName]
        protected void raise_StatisticsChanged(object sender, OcaStreamNetworkStatisticsChangedEventArgs e)
        {
            EventHandler<OcaStreamNetworkStatisticsChangedEventArgs> handler = m_statisticsChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Overrides the base pointer so root-level machinery operates on this handler's native
        /// object. The cast changes only the static pointer type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Converts each native argument in turn. The ushort session and uint emitter go through
        /// explicit conversions. The context pointer becomes a managed OcaBlob, and the
        /// OcaNetworkNodeID pointer becomes the managed node ID, before the event args are built.
        /// </summary>
        protected unsafe void OnIDAdvertisedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkNodeID* idAdvertised, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkIDAdvertisedChangedEventArgs> handler;
            OcaStreamNetworkIDAdvertisedChangedEventArgs evt;
            Oca.Occ.DataTypes.Network.OcaNetworkNodeID value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = (Oca.Occ.DataTypes.Network.OcaNetworkNodeID)idAdvertised;
            // The change type goes through byte before the managed enum cast, so only the low 8
            // bits of the native value select the managed member. For example, a native value of 1
            // yields the managed member numbered 1.
            evt = new OcaStreamNetworkIDAdvertisedChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_idAdvertisedChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// The proxy's interface list pointer is reinterpreted as NativeNetworkSystemInterfaceList*
        /// so the shared converter can turn it into a read-only collection. This relies on the two
        /// native list types being laid out alike.
        /// </summary>
        protected unsafe void OnSystemInterfacesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyNetworkSystemInterfaceIDList* interfaces, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkSystemInterfacesChangedEventArgs> handler;
            OcaStreamNetworkSystemInterfacesChangedEventArgs evt;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Network.OcaNetworkSystemInterfaceID> value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = Oca.Occ.DataTypes.NetworkSystemInterfaceConverter.ConvertNativeToManaged((global::OcaNative.NativeNetworkSystemInterfaceList*)interfaces);
            evt = new OcaStreamNetworkSystemInterfacesChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_systemInterfacesChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// The source and sink stream connector callbacks differ only in which delegate field they
        /// invoke. Both reinterpret the proxy's ONo list as NativeONoList* and use ONoListConverter
        /// to produce a read-only collection of object numbers.
        /// </summary>
        protected unsafe void OnStreamConnectorsSourceChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* streamConnectors, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> handler;
            OcaStreamNetworkStreamConnectorsChangedEventArgs evt;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)streamConnectors);
            evt = new OcaStreamNetworkStreamConnectorsChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_streamConnectorsSourceChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// Performs the same conversion as the source variant, but the result reaches only
        /// StreamConnectorsSinkChanged subscribers.
        /// </summary>
        protected unsafe void OnStreamConnectorsSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* streamConnectors, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkStreamConnectorsChangedEventArgs> handler;
            OcaStreamNetworkStreamConnectorsChangedEventArgs evt;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)streamConnectors);
            evt = new OcaStreamNetworkStreamConnectorsChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_streamConnectorsSinkChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// Signal channel changes reuse the ONo list conversion and the same event-args shape. They
        /// deliver a read-only list of object numbers to SignalChannelsSourceChanged.
        /// </summary>
        protected unsafe void OnSignalChannelsSourceChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* signalChannels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> handler;
            OcaStreamNetworkSignalChannelsChangedEventArgs evt;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)signalChannels);
            evt = new OcaStreamNetworkSignalChannelsChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_signalChannelsSourceChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// Sink-side counterpart of OnSignalChannelsSourceChanged, firing SignalChannelsSinkChanged
        /// instead.
        /// </summary>
        protected unsafe void OnSignalChannelsSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* signalChannels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkSignalChannelsChangedEventArgs> handler;
            OcaStreamNetworkSignalChannelsChangedEventArgs evt;
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            value = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)signalChannels);
            evt = new OcaStreamNetworkSignalChannelsChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_signalChannelsSinkChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// The statistics arrive as a pointer and are turned into the managed OcaNetworkStatistics
        /// through its explicit conversion from that pointer.
        /// </summary>
        protected unsafe void OnStatisticsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkStatistics* statistics, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
            EventHandler<OcaStreamNetworkStatisticsChangedEventArgs> handler;
            OcaStreamNetworkStatisticsChangedEventArgs evt;
            Oca.Occ.DataTypes.Network.OcaNetworkStatistics value;
            Oca.Occ.DataTypes.Framework.OcaONo emitter;
            Oca.Occ.DataTypes.OcaBlob blob;
            blob = (Oca.Occ.DataTypes.OcaBlob)context;
            emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
            // The conversion happens before any subscriber runs, so handlers receive the managed
            // value rather than the native pointer.
            value = (Oca.Occ.DataTypes.Network.OcaNetworkStatistics)statistics;
            evt = new OcaStreamNetworkStatisticsChangedEventArgs(session, blob, emitter, value, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
            handler = m_statisticsChanged;
            if (handler != null)
                handler(this, evt);
        }

        /// <summary>
        /// The internal forwarders let native dispatch code inside the assembly reach the protected
        /// On... methods without exposing them to outside callers. Each forwarder passes its
        /// arguments through unchanged.
        /// </summary>
        internal unsafe void InternalOnIDAdvertisedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkNodeID* idAdvertised, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnIDAdvertisedChanged(sessionID, context, emitterONo, idAdvertised, changeType);
        }

        internal unsafe void InternalOnSystemInterfacesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyNetworkSystemInterfaceIDList* interfaces, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSystemInterfacesChanged(sessionID, context, emitterONo, interfaces, changeType);
        }

        internal unsafe void InternalOnStreamConnectorsSourceChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* streamConnectors, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnStreamConnectorsSourceChanged(sessionID, context, emitterONo, streamConnectors, changeType);
        }

        internal unsafe void InternalOnStreamConnectorsSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* streamConnectors, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnStreamConnectorsSinkChanged(sessionID, context, emitterONo, streamConnectors, changeType);
        }

        internal unsafe void InternalOnSignalChannelsSourceChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* signalChannels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSignalChannelsSourceChanged(sessionID, context, emitterONo, signalChannels, changeType);
        }

        internal unsafe void InternalOnSignalChannelsSinkChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaStreamNetworkProxyONoList* signalChannels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSignalChannelsSinkChanged(sessionID, context, emitterONo, signalChannels, changeType);
        }

        internal unsafe void InternalOnStatisticsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkStatistics* statistics, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnStatisticsChanged(sessionID, context, emitterONo, statistics, changeType);
        }

        /// <summary>
        /// Dispose(true) runs Destroy, which honours m_bDisposed, and the finally ensures
        /// base.Dispose(true) runs even if the release throws. Dispose(false) calls ReleaseNative
        /// directly, bypassing the flag, and then calls base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
