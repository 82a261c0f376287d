using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    /// <summary>
    /// The proxy class representing an OcaImpedanceSensor object inside a device
    /// </summary>
    public class OcaImpedanceSensorProxy : OcaSensorProxy
    {
        /// <summary>
        /// Creates a new instance of the OcaImpedanceSensorProxy class
        /// </summary>
        /// <param name="sessionID">The session that is to be used to communicate with the object running inside the OCA device</param>
        /// <param name="targetONo">The object number assigned to the object running inside the OCA device</param>
        public OcaImpedanceSensorProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }
    }
}
