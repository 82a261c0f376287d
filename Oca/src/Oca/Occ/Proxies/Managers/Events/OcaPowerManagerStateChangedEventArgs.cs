/*
 * Event data for a change of the power manager's current power state; the value is stored in
 * m_powerState and read back through State, with session, context, emitter and change type held by
 * PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Management;
    using Oca.Occ.Proxies.Events;

    public class OcaPowerManagerStateChangedEventArgs : PropertyChangedEventArgs
    {
        OcaPowerState m_powerState;

        public OcaPowerState State
        {
            get { return m_powerState; }
        }


        internal OcaPowerManagerStateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaPowerState state, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_powerState = state;
        }
    }
}
