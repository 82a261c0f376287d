/*
 * Turns property-change callbacks that carry native pointers and raw numbers into managed .NET
 * events for a Dante media port. Each internal entry point passes its arguments unchanged to a
 * protected On method. That method casts the session ID, context blob, emitter object number and
 * change type to managed wrapper types, converts the payload, builds an event-args object and
 * raises the matching event if anyone has subscribed. The native handler pointer is the object the
 * base class sees through Native. Disposal calls ReleaseNative on both the managed and finalizer
 * paths, and then always hands control to the base class.
 */
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    public partial class OcaNetworkMediaPortDanteEventHandler : OcaNetworkMediaPortEventHandler
    {
        /// <summary>
        /// Set by DisposeCore so that a second Dispose(true) skips ReleaseNative; the finalizer
        /// path never reads it.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Owned native handler; the Native getter exposes it to the base class, and ReleaseNative
        /// is the only shown way it is let go.
        /// </summary>
        unsafe private global::OcaNative.OcaNetworkMediaPortDanteProxy.EventHandler* m_native;

        public event EventHandler<OcaNetworkMediaPortDanteEncodingsChangedEventArgs> EncodingsChanged;
        public event EventHandler<OcaNetworkMediaPortDanteLabelsChangedEventArgs> LabelsChanged;
        public event EventHandler<OcaNetworkMediaPortDanteMuteStateChangedEventArgs> MuteStateChanged;
        public event EventHandler<OcaNetworkMediaPortDanteSampleRateChangedEventArgs> SampleRateChanged;

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            // Only the pointer type changes here, to the root type that the base class works with;
            // no data is converted.
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        protected unsafe void OnEncodingsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaPortDanteProxyEncodingList* encodings, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The encoding list pointer is cast to NativeEncodingList* and passed to
            // NativeEncodingListConverter, so subscribers see only the converted result and no
            // native pointer.
            var e = new OcaNetworkMediaPortDanteEncodingsChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, NativeEncodingListConverter.ConvertNativeToManaged((global::OcaNative.NativeEncodingList*)encodings), (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // Copying the delegate to a local first means that a subscriber removed on another
            // thread between the null check and the call cannot cause a NullReferenceException.
            var handler = EncodingsChanged;
            if (null != handler)
                handler(this, e);
        }

        protected unsafe void OnLabelsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaPortDanteProxyStringList* labels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The labels pointer goes through NativeStringListConverter in the same way as the
            // encodings.
            var e = new OcaNetworkMediaPortDanteLabelsChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, NativeStringListConverter.ConvertNativeToManaged((global::OcaNative.NativeStringList*)labels), (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            var handler = LabelsChanged;
            if (null != handler)
                handler(this, e);
        }

        protected unsafe void OnMuteStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMuteState muteState, global::OcaNative.OcaPropertyChangeType changeType)
        {
            var e = new OcaNetworkMediaPortDanteMuteStateChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Worker.OcaMuteState)muteState, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            var handler = MuteStateChanged;
            if (null != handler)
                handler(this, e);
        }

        protected unsafe void OnSampleRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The float sample rate is wrapped as OcaFrequency; no scaling is applied.
            var e = new OcaNetworkMediaPortDanteSampleRateChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFrequency)sampleRate, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            var handler = SampleRateChanged;
            if (null != handler)
                handler(this, e);
        }

        /// <summary>
        /// These internal forwarders let other code in the assembly raise the events without making
        /// the protected On methods wider in access.
        /// </summary>
        unsafe internal void InternalOnEncodingsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaPortDanteProxyEncodingList* encodings, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnEncodingsChanged(sessionID, context, emitterONo, encodings, changeType);
        }

        unsafe internal void InternalOnLabelsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkMediaPortDanteProxyStringList* labels, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnLabelsChanged(sessionID, context, emitterONo, labels, changeType);
        }

        unsafe internal void InternalOnMuteStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaMuteState muteState, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnMuteStateChanged(sessionID, context, emitterONo, muteState, changeType);
        }

        unsafe internal void InternalOnSampleRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSampleRateChanged(sessionID, context, emitterONo, sampleRate, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // try/finally makes sure base.Dispose(true) runs even if DisposeCore throws.
                try
                {
                    this.DisposeCore();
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
                    // On the finalizer path, ReleaseNative is called directly, without the
                    // m_bDisposed check.
                    this.ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        private void DisposeCore()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            // This line is reached only if ReleaseNative returned normally, so a throwing release
            // leaves the flag false.
            this.m_bDisposed = true;
        }
    }
}
