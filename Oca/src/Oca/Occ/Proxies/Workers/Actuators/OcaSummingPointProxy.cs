using Oca.Occ.DataTypes.Framework;

using Oca.Occ.Proxies.Managers;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// Adds no members of its own; every operation comes from OcaActuatorProxy.
    /// </summary>
    public class OcaSummingPointProxy : OcaActuatorProxy
    {
        /// <summary>
        /// constructor - has the same signature like the base class
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="targetONo"></param>
        public OcaSummingPointProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }
}
