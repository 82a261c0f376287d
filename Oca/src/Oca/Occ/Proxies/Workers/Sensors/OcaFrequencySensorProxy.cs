/*
 * Proxy for a sensor object reached by session and object number, adding nothing to
 * OcaSensorProxy.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaFrequencySensorProxy : OcaSensorProxy
    {
        public OcaFrequencySensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
