/*
 * Carries one change notification from an 8-bit integer sensor. The session, context, emitter and
 * change type go to the PropertyChangedEventArgs base, while the signed 8-bit reading is kept here
 * and exposed read-only through Reading. Only code in this assembly can construct it, because the
 * constructor is internal.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaInt8ChangedEventArgs : PropertyChangedEventArgs
    {
        internal OcaInt8ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                            OcaInt8 reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

        public OcaInt8 Reading
        {
            get { return m_reading; }
        }
        private OcaInt8 m_reading;
    }
}
