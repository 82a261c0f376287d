/*
 * Holds a boolean sensor reading for property-change subscribers, beside the session, context,
 * emitter object number and change type stored by the PropertyChangedEventArgs base.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /// <summary>
    /// Boolean reading changed event arguments.
    /// </summary>
    public class OcaBooleanChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaBoolean m_reading;

        public OcaBoolean Reading { get { return m_reading; } }

        /// <summary>
        /// The reading is set once at construction, and Reading returns it unchanged.
        /// </summary>
        internal OcaBooleanChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }
    }
}
