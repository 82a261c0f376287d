/*
 * Carries the knee parameter value from a property-change event, along with the session, context,
 * emitter object number and change type that the base class receives.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaDynamicsKneeParameterChangedEventArgs : PropertyChangedEventArgs
    {
        OcaFloat32 m_kneeParameter;
        public OcaFloat32 KneeParameter { get { return m_kneeParameter; } }

        /// <summary>
        /// Internal, so only this assembly creates instances; the value is set once here and is
        /// exposed read-only.
        /// </summary>
        internal OcaDynamicsKneeParameterChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat32 kneeParameter, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            this.m_kneeParameter = kneeParameter;
        }
    }
}
