/*
 * Event data for a change of the power manager's auto-state flag, holding the new OcaBoolean next
 * to the session, context, emitter and change type stored by PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    public class OcaPowerManagerAutoStateChangedEventArgs : PropertyChangedEventArgs
    {
        OcaBoolean m_autoState;

        public OcaBoolean AutoState
        {
            get { return m_autoState; }
        }


        internal OcaPowerManagerAutoStateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaBoolean autoState, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_autoState = autoState;
        }
    }
}
