/*
 * Carries one unsigned 16-bit sensor reading change. The OcaUint16 value is fixed at construction
 * and read through Reading, while session, context, emitter and change type are stored by the
 * PropertyChangedEventArgs base. Only this assembly can create it, because the constructor is
 * internal.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaUint16ChangedEventArgs : PropertyChangedEventArgs
    {
        internal OcaUint16ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                            OcaUint16 reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

        public OcaUint16 Reading
        {
            get { return m_reading; }
        }
        private OcaUint16 m_reading;
    }
}
