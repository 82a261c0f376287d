/*
 * Proxy for a sensor object reached by session and object number; it derives directly from
 * OcaSensorProxy and adds no members.
 */
using framework = Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaIdentificationSensorProxy : OcaSensorProxy
    {
        public OcaIdentificationSensorProxy(framework.OcaSessionID sessionID, framework.OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
