/*
 * Carries one time-interval reading change. The OcaTimeInterval value is stored at construction
 * and exposed read-only through Reading, while session, context, emitter and change type are kept
 * by the PropertyChangedEventArgs base. Its internal constructor restricts creation to this
 * assembly.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaTimeIntervalChangedEventArgs : PropertyChangedEventArgs
    {
        internal OcaTimeIntervalChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                            OcaTimeInterval reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

        public OcaTimeInterval Reading
        {
            get { return m_reading; }
        }
        private OcaTimeInterval m_reading;
    }


}
