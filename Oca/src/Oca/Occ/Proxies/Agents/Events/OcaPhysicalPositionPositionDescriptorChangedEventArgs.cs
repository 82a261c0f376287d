/*
 * Carries a changed position descriptor of a physical position object. The session, context,
 * emitter and change type go to the PropertyChangedEventArgs base, and the new descriptor is
 * stored here and exposed read-only. Only code in the same assembly can construct it.
 */
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaPhysicalPositionPositionDescriptorChangedEventArgs: PropertyChangedEventArgs
    {
        #region Private fields
        DataTypes.Framework.OcaPositionDescriptor m_positionDescriptor;
        #endregion

        #region Public properties
        public DataTypes.Framework.OcaPositionDescriptor PositionDescriptor
        {
            get { return this.m_positionDescriptor; }
        }
        #endregion

        #region Internal constructor
        internal OcaPhysicalPositionPositionDescriptorChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            DataTypes.Framework.OcaPositionDescriptor positionDescriptor,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo, changeType)
        {
            // The reference is stored as passed, so these args and the caller share the same
            // descriptor instance.
            m_positionDescriptor = positionDescriptor;
        }
        #endregion
    }
}
