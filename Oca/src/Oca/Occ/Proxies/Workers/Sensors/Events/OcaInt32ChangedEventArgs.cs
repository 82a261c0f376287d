/*
 * Event data for a 32-bit integer reading change, built on PropertyChangedEventArgs for the
 * session, context, emitter and change type.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaInt32ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaInt32 m_reading;

        /// <summary>
        /// Created only inside this assembly; Reading returns the stored value unchanged.
        /// </summary>
        internal OcaInt32ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt32 reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaInt32 Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
