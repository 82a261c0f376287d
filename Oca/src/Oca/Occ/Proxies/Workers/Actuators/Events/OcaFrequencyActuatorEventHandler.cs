/*
 * Raises a managed FrequencyChanged event for a frequency actuator whenever the native layer
 * reports a change. The native callback reaches InternalOnFrequencyChanged, which passes the
 * single-precision frequency, session ID, context pointer, emitter object number and change type
 * to OnFrequencyChanged. That method converts them to OCA types and builds an
 * OcaFrequencyChangedEventArgs. Dispose releases the native handler the object holds in m_native.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.Proxies;
    using Oca.Occ.Proxies.Events;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Worker;

    /// <summary>
    /// Immutable event data: the reported frequency, plus the common property-change fields held by
    /// the base class.
    /// </summary>
    public class OcaFrequencyChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaFrequency m_frequency;

        public OcaFrequency Frequency
        {
            get { return m_frequency; }
        }

        internal OcaFrequencyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFrequency frequency, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_frequency = frequency;
        }
    }

    public unsafe partial class OcaFrequencyActuatorEventHandler : OcaActuatorEventHandler
    {
        private bool m_bDisposed;
        private global::OcaNative.OcaFrequencyActuatorProxy.EventHandler* m_native;

        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaFrequencyChangedEventArgs> FrequencyChanged;

        /// <summary>
        /// SpecialName and the raise_ prefix mark this as the raise method of FrequencyChanged.
        /// Unlike OnFrequencyChanged, it takes a sender chosen by the caller and args that are
        /// already built.
        /// </summary>
        [SpecialName]
        protected void raise_FrequencyChanged(object sender, OcaFrequencyChangedEventArgs e)
        {
            EventHandler<OcaFrequencyChangedEventArgs> handler = FrequencyChanged;
            if (handler != null) handler(sender, e);
        }

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        protected void OnFrequencyChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Single frequency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            // The native float becomes an OcaFrequency through that type's explicit conversion.
            OcaFrequency parameter3 = (OcaFrequency)frequency;
            // Going through byte gives the managed enum the same numeric value as the native one.
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaFrequencyChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            EventHandler<OcaFrequencyChangedEventArgs> handler = FrequencyChanged;
            if (handler != null) handler(this, evtArgs);
        }

        /// <summary>
        /// Internal, so other types in this assembly can deliver a notification while
        /// OnFrequencyChanged stays protected.
        /// </summary>
        internal void InternalOnFrequencyChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Single frequency, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnFrequencyChanged(sessionID, context, emitterONo, frequency, changeType);
        }

        /// <summary>
        /// With this attribute the runtime lets corrupted-state exceptions from native code reach
        /// this method, so its finally block still runs for them.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                    ReleaseManaged();
                else
                    ReleaseNative();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
