/*
 * Carries the two-dimensional list of member object numbers reported by a matrix property-change
 * event. The other event fields are handed to the base event arguments.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public class OcaMatrixMembersChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaList2D<OcaONo> m_members;

        public OcaList2D<OcaONo> Members
        {
            get { return m_members; }
        }

        internal OcaMatrixMembersChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, 
            OcaList2D<OcaONo> members, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // No null check is made, so Members returns whatever the constructor received.
            m_members = members;
        }
    }
}
