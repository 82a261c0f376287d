/*
 * A subclass of OcaBasicSensorProxy that adds no members; its constructor passes sessionID and
 * targetONo unchanged to the base constructor.
 */
namespace Oca.Occ.Proxies.Workers.Sensors
{
    using Oca.Occ.DataTypes.Framework;
    public class OcaUint8SensorProxy : global::Oca.Occ.Proxies.Workers.Sensors.OcaBasicSensorProxy
    {
        public OcaUint8SensorProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : 
                base(sessionID, targetONo)
        {
        }
    }
}
