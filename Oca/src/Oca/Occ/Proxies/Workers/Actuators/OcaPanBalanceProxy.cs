/*
 * Sends pan position and midpoint gain commands for one target object in one session to the native
 * layer. Each setter reads TargetONo, narrows the session and target for the native call, and
 * returns the native status code as OcaStatus. Each End method takes only a handle supplied by the
 * caller.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public class OcaPanBalanceProxy : OcaActuatorProxy
    {
        public OcaPanBalanceProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// The OcaFloat32 is converted to a plain float for the native call; this method enforces
        /// no range.
        /// </summary>
        public OcaStatus SetPosition(OcaFloat32 position)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaPanBalanceProxy_SetPosition((ushort)SessionID, (uint)var_targetONo, (float)(float)(position));
        }

        public OcaStatus EndSetPosition(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPanBalanceProxy_EndSetPosition((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// The OcaDB wrapper is converted to a float before crossing over, the same way as
        /// position.
        /// </summary>
        public OcaStatus SetMidpointGain(OcaDB midpointGain)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaPanBalanceProxy_SetMidpointGain((ushort)SessionID, (uint)var_targetONo, (float)(float)(midpointGain));
        }

        /// <summary>
        /// Uses only the session and the given handle, narrowed to uint; no target is sent.
        /// </summary>
        public OcaStatus EndSetMidpointGain(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPanBalanceProxy_EndSetMidpointGain((ushort)SessionID, (uint)handle);
        }
    }
}
