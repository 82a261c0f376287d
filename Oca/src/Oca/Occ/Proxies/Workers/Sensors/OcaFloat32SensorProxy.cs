/*
 * Proxy for a sensor object reached by session and object number, adding nothing to
 * OcaBasicSensorProxy.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaFloat32SensorProxy : OcaBasicSensorProxy
    {
        public OcaFloat32SensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
