/*
 * Holds a level sensor reading as OcaDB for ReadingChanged subscribers, with the session, context,
 * emitter and change type kept by the PropertyChangedEventArgs base.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /// <summary>
    /// Level reading changed event arguments.
    /// </summary>
    public class OcaLevelChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaDB m_reading;

        public OcaDB Reading { get { return m_reading; } }

        /// <summary>
        /// The reading arrives already converted to OcaDB and is stored unchanged for the Reading
        /// getter.
        /// </summary>
        internal OcaLevelChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaDB reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }
    }
}
