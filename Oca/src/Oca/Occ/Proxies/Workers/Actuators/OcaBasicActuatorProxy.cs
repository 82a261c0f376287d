/*
 * Basic actuator proxy that adds nothing over its parent. Its constructor forwards the session ID
 * and target object number up the proxy chain.
 */
namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies;

    public class OcaBasicActuatorProxy : Oca.Occ.Proxies.Workers.Actuators.OcaActuatorProxy
    {

        public OcaBasicActuatorProxy(
            OcaSessionID sessionID,
            OcaONo targetONo
            ) : base(
                   sessionID,
                   targetONo
                   )
        {
        }


    }
}
