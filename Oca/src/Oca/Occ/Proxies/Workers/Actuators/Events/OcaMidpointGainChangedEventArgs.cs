/*
 * Carries the new midpoint gain, as an OcaDB, alongside the session, context, emitter and change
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
    public class OcaMidpointGainChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaDB m_midpointGain;
        public OcaDB MidpointGain
        {
            get
            {
                return m_midpointGain;
            }
        }
        /// <summary>
        /// Only this assembly can construct one; OcaPanBalanceEventHandler.OnMidpointGainChanged
        /// does so.
        /// </summary>
        internal OcaMidpointGainChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaDB midpointGain, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_midpointGain = midpointGain;
        }
    }
}
