/*
 * Event data for a 64-bit integer reading change; PropertyChangedEventArgs keeps the session,
 * context, emitter and change type.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaInt64ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaInt64 m_reading;

        /// <summary>
        /// Only code in this assembly can construct it; the reading is stored once and exposed
        /// read-only.
        /// </summary>
        internal OcaInt64ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt64 reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaInt64 Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
