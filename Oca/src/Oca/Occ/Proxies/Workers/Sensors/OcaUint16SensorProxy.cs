/*
 * Adds no members; its constructor only forwards the session ID and OcaONo to OcaBasicSensorProxy.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaUint16SensorProxy : OcaBasicSensorProxy
    {
		public OcaUint16SensorProxy( OcaSessionID sessionID, OcaONo targetONo )
			: base( sessionID, targetONo )
		{
		}
    }
}
