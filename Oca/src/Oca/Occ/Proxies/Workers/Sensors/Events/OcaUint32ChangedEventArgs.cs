/*
 * Carries one unsigned 32-bit sensor reading change. The OcaUint32 value is set at construction
 * and exposed read-only through Reading, while session, context, emitter and change type are held
 * by the PropertyChangedEventArgs base. The internal constructor keeps creation inside this
 * assembly.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaUint32ChangedEventArgs : PropertyChangedEventArgs
    {
        internal OcaUint32ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                            OcaUint32 reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

        public OcaUint32 Reading
        {
            get { return m_reading; }
        }
        private OcaUint32 m_reading;
    }

}
