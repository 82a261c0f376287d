/*
 * Declares a chain of sensor proxy classes that add no members of their own; each constructor
 * passes its session ID and target OcaONo unchanged to its base, so every instance reaches the
 * OcaWorkerProxy constructor with the same two values.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    public class OcaSensorProxy : OcaWorkerProxy
    {
        /// <summary>
        /// Both arguments go straight to OcaWorkerProxy without checks here.
        /// </summary>
        public OcaSensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }

    public class OcaLevelSensorProxy : OcaSensorProxy
    {
        public OcaLevelSensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }

    public class OcaBasicSensorProxy : OcaSensorProxy
    {
        public OcaBasicSensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }

    /// <summary>
    /// Derives from OcaBasicSensorProxy, not OcaSensorProxy, so it sits one level deeper.
    /// </summary>
    public class OcaBitstringSensorProxy : OcaBasicSensorProxy
    {
        public OcaBitstringSensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }

    public class OcaBooleanSensorProxy : OcaBasicSensorProxy
    {
        public OcaBooleanSensorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }
}
