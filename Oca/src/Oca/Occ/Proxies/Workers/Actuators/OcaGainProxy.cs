/*
 * Client-side proxy for a remote gain object, addressed by the session and target object number
 * from the base proxy. SetGain sends the gain as a float, and EndSetGain passes the session and a
 * handle to the native layer. Each returns the native status cast to OcaStatus.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Network.Media;

using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public class OcaGainProxy : OcaActuatorProxy
    {
        public OcaGainProxy(OcaSessionID sessionID, OcaONo targetONo) :
            base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Converts the dB gain to a float and sends it, with the session and target, in one native
        /// call.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetGain(OcaDB gain)
        {
            OcaONo targetONo = this.TargetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaGainProxy_SetGain((ushort)SessionID,
                                                            (uint)targetONo,
                                                            (float)gain);
        }

        /// <summary>
        /// Needs only the session and the handle; no target number is passed.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus EndSetGain(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaGainProxy_EndSetGain((ushort)SessionID, (uint)handle);
        }
    }
}
