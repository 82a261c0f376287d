/*
 * Carries one temperature reading change. The OcaTemperature value is stored at construction and
 * exposed read-only through Reading, while session, context, emitter and change type live in the
 * PropertyChangedEventArgs base. The internal constructor keeps creation inside this assembly.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaTemperatureChangedEventArgs : PropertyChangedEventArgs
    {
        internal OcaTemperatureChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                            OcaTemperature reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

        public OcaTemperature Reading
        {
            get { return m_reading; }
        }
        private OcaTemperature m_reading;
    }


}
