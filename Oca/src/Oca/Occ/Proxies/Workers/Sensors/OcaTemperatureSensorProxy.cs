/*
 * Derives from OcaSensorProxy rather than OcaBasicSensorProxy, and only forwards the session ID
 * and OcaONo to its constructor.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaTemperatureSensorProxy : OcaSensorProxy
    {
		public OcaTemperatureSensorProxy( OcaSessionID sessionID, OcaONo targetONo )
			: base( sessionID, targetONo )
		{
		}
    }
}
