/*
 * Proxy for a sensor object reached by session and object number, adding nothing to
 * OcaBasicSensorProxy.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaInt64SensorProxy : OcaBasicSensorProxy
    {
        public OcaInt64SensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
