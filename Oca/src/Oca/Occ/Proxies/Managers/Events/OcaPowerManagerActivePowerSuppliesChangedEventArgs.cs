/*
 * Event data for a change in the power manager's active power supplies: a read-only list of their
 * object numbers, plus the session, context, emitter and change type held by
 * PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;
    using System.Collections.ObjectModel;

    public class OcaPowerManagerActivePowerSuppliesChangedEventArgs : PropertyChangedEventArgs
    {
        ReadOnlyCollection<OcaONo> m_activePowerSupplies;

        public ReadOnlyCollection<OcaONo> ActivePowerSupplies
        {
            get { return m_activePowerSupplies; }
        }


        /// <summary>
        /// Internal, so only this assembly creates these; the list reference is stored as passed.
        /// </summary>
        internal OcaPowerManagerActivePowerSuppliesChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaONo> activePowerSupplies, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_activePowerSupplies = activePowerSupplies;
        }
    }
}
