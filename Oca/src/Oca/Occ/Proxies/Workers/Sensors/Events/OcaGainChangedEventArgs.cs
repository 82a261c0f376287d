/*
 * Carries a gain sensor's new reading in decibels. The session, context, emitter and change type
 * go to the PropertyChangedEventArgs base, and the reading is exposed read-only. Only code in the
 * same assembly can construct it.
 */
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaGainChangedEventArgs: PropertyChangedEventArgs
    {
        #region Private fields
        OcaDB m_reading;
        #endregion

        #region Public properties
        public OcaDB Reading
        {
            get { return m_reading; }
        }
        #endregion

        #region Internal constructor
        internal OcaGainChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaDB reading,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo, changeType)
        {
            // Set once here; the getter never changes it.
            m_reading = reading;
        }
        #endregion
    }
}
