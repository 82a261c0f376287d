/*
 * Event data for an agent label change. The internal constructor passes session, context, emitter
 * and change type to the property-change base and keeps the new label, which Label returns as
 * stored.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaAgentLabelChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.OcaString m_label;
    
        public Oca.Occ.DataTypes.OcaString Label
        {
            get
            {
                return this.m_label;
            }
        }
    
        internal OcaAgentLabelChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaString label, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            // The label is stored as given, without a null check.
            this.m_label = label;
            return;
        }
    }
}
