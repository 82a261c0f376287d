/*
 * Adds no members; its constructor only forwards the session ID and OcaONo to OcaBasicSensorProxy.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaUint32SensorProxy : OcaBasicSensorProxy
    {
		public OcaUint32SensorProxy( OcaSessionID sessionID, OcaONo targetONo )
			: base( sessionID, targetONo )
		{
		}
    }
}
