/*
 * Event data for a 16-bit integer reading change; PropertyChangedEventArgs holds the session,
 * context, emitter and change type.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaInt16ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaInt16 m_reading;

        /// <summary>
        /// Internal constructor, so only this assembly builds these; the reading cannot change
        /// afterwards.
        /// </summary>
        internal OcaInt16ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt16 reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaInt16 Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
