/*
 * Carries the new position, as an OcaFloat32, alongside the session, context, emitter and change
 * type held by PropertyChangedEventArgs; it is read-only once built.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaPositionChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFloat32 m_position;
        public OcaFloat32 Position
        {
            get
            {
                return m_position;
            }
        }
        /// <summary>
        /// Only this assembly can construct one; OcaPanBalanceEventHandler.OnPositionChanged does
        /// so.
        /// </summary>
        internal OcaPositionChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFloat32 position, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_position = position;
        }
    }
}
