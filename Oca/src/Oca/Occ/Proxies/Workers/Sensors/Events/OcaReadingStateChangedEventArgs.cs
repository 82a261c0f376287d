/*
 * Carries a sensor's new reading state to ReadingStateChanged subscribers, beside the session,
 * context, emitter object number and change type held by the PropertyChangedEventArgs base.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /// <summary>
    /// State change event arguments.
    /// </summary>
    public class OcaReadingStateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Worker.OcaSensorReadingState m_state;

        public Oca.Occ.DataTypes.Worker.OcaSensorReadingState ReadingState { get { return m_state; } }

        /// <summary>
        /// Internal constructor. The state is stored once, and ReadingState returns it without
        /// change.
        /// </summary>
        internal OcaReadingStateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,  OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaSensorReadingState state, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_state = state;
        }
    }
}
