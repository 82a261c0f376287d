/*
 * Event data for an agent owner change. The internal constructor passes session, context, emitter
 * and change type to the property-change base and keeps the new owner number, which Owner returns
 * as stored.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaAgentOwnerChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Framework.OcaONo m_owner;
    
        public Oca.Occ.DataTypes.Framework.OcaONo Owner
        {
            get
            {
                return this.m_owner;
            }
        }
    
        internal OcaAgentOwnerChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.Framework.OcaONo owner, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            // The owner object number is stored as given and not checked.
            this.m_owner = owner;
            return;
        }
    }
}
