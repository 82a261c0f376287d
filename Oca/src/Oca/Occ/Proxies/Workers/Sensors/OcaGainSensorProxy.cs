/*
 * Gain sensor proxy that adds no members beyond its sensor proxy base.
 */
namespace Oca.Occ.Proxies.Workers.Sensors
{
    using Oca.Occ.DataTypes.Framework;

    public class OcaGainSensorProxy : OcaSensorProxy
    {
        /// <summary>
        /// Forwards both arguments unchanged to the base constructor.
        /// </summary>
        public OcaGainSensorProxy(OcaSessionID sessionID, OcaONo targetONo) 
            : base(sessionID, targetONo)
        {
        }
    }
}
