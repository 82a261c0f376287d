/*
 * Carries a level sensor's new metering law to LawChanged subscribers, alongside the session,
 * context, emitter object number and change type that the PropertyChangedEventArgs base stores.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /// <summary>
    /// Law changed event arguments.
    /// </summary>
    public class OcaAudioLevelChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Worker.OcaLevelMeterLaw m_law;

        public Oca.Occ.DataTypes.Worker.OcaLevelMeterLaw Law { get { return m_law; } }

        /// <summary>
        /// Internal, so only this assembly builds one; the law is stored once and Law returns it
        /// unchanged.
        /// </summary>
        internal OcaAudioLevelChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaLevelMeterLaw law, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_law = law;
        }
    }
}
