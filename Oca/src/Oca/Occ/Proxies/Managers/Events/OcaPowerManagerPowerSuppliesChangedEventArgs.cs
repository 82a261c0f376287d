/*
 * Event data for a change in the power manager's full list of power supplies, as a read-only
 * collection of object numbers, with the remaining event fields held by PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;

    using System.Collections.ObjectModel;

    public class OcaPowerManagerPowerSuppliesChangedEventArgs : PropertyChangedEventArgs
    {
        ReadOnlyCollection<OcaONo> m_powerSupplies;

        public ReadOnlyCollection<OcaONo> PowerSupplies
        {
            get { return m_powerSupplies; }
        }


        /// <summary>
        /// Internal, so only this assembly creates these; the list reference is kept as given.
        /// </summary>
        internal OcaPowerManagerPowerSuppliesChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaONo> powerSupplies, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_powerSupplies = powerSupplies;
        }
    }
}
