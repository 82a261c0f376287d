/*
 * Read-only event payload that holds the new polarity state, as the managed OcaPolarityState,
 * alongside the session, context, emitter and change type kept by PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaPolarityStateChangedEventArgs : PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Worker.OcaPolarityState m_state;
        public Oca.Occ.DataTypes.Worker.OcaPolarityState State
        {
            get
            {
                return m_state;
            }
        }
        /// <summary>
        /// Internal, so only assembly code can construct it; OcaPolarityEventHandler.OnStateChanged
        /// is one such caller.
        /// </summary>
        internal OcaPolarityStateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaPolarityState state, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_state = state;
        }
    }
}
