using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    /// <summary>
    /// The proxy class representing an OcaVoltageSensor object inside a device
    /// </summary>
    public class OcaVoltageSensorProxy : OcaSensorProxy
    {
        /// <summary>
        /// Creates a new instance of the OcaVoltageSensorProxy class
        /// </summary>
        /// <param name="sessionID">The session that is to be used to communicate with the object running inside the OCA device</param>
        /// <param name="targetONo">The object number assigned to the object running inside the OCA device</param>
        public OcaVoltageSensorProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }
    }
}
