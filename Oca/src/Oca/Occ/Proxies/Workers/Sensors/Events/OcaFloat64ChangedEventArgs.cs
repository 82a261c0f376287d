/*
 * Immutable event data for a double-precision reading change; the base class keeps the session,
 * context, emitter object number and change type.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaFloat64ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFloat64 m_reading;

        /// <summary>
        /// Only code in this assembly can construct it; Reading just returns the stored value.
        /// </summary>
        internal OcaFloat64ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat64 reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaFloat64 Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
