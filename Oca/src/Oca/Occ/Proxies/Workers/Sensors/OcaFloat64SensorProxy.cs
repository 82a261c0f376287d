/*
 * Proxy for a sensor object reached by session and object number, adding nothing to
 * OcaBasicSensorProxy.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaFloat64SensorProxy : OcaBasicSensorProxy
    {
        public OcaFloat64SensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
