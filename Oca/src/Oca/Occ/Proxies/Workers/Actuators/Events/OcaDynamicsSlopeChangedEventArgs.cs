/*
 * Carries the payload of a property-changed event for a dynamics slope. The class keeps the new
 * slope value, while PropertyChangedEventArgs holds the session, context, emitter and change type.
 */
using Oca.Occ.DataTypes;

using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaDynamicsSlopeChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFloat32 m_slope;

        public OcaFloat32 Slope
        {
            get
            {
                return m_slope;
            }
        }

        /// <summary>
        /// Internal constructor. The slope is stored as given and cannot be changed afterwards.
        /// </summary>
        internal OcaDynamicsSlopeChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat32 slope, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_slope = slope;
        }
    }
}
