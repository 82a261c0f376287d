/*
 * Read-only event payload that adds a new level, as an OcaDBz, to the session, context, emitter
 * and change type kept by PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaSignalGeneratorLevelChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaDBz m_level;
        public OcaDBz Level
        {
            get
            {
                return m_level;
            }
        }
        /// <summary>
        /// Internal, so only assembly code can construct one; the level is stored unchecked.
        /// </summary>
        internal OcaSignalGeneratorLevelChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaDBz level, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_level = level;
        }
    }
}
