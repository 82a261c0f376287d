/*
 * Abstract middle layer of event data that adds a change type to the session, context and emitter
 * held by its base. The label-change and owner-change events pass all four through this
 * constructor.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Events
{
    public abstract class PropertyChangedEventArgs : OcaEventArgs
    {
        private Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType m_changeType;
    
        public Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType ChangeType
        {
            get
            {
                return this.m_changeType;
            }
        }
    
        protected PropertyChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo)
        {
            this.m_changeType = changeType;
            return;
        }
    }
}
