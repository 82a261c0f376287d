/*
 * Read-only event data that pairs a float reading with the session, context, emitter and change
 * type held by PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaFloat32ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFloat32 m_reading;

        /// <summary>
        /// The internal constructor limits creation to this assembly, and the reading is fixed once
        /// set.
        /// </summary>
        internal OcaFloat32ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat32 reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaFloat32 Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
