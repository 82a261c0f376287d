/*
 * Typed proxy for actuator objects that adds no members. It passes the session ID and target
 * object number to the worker proxy base.
 */
namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies;

    public class OcaActuatorProxy : Oca.Occ.Proxies.Workers.OcaWorkerProxy
    {

        public OcaActuatorProxy(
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
