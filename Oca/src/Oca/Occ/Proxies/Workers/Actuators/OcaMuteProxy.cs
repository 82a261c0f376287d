/*
 * Sends mute-state commands for one target object in one session to the native layer and returns
 * the native status code as OcaStatus.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public class OcaMuteProxy : OcaActuatorProxy
    {
        public OcaMuteProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// The session is narrowed to ushort and the target to uint for the native call, and the
        /// returned code is cast straight to OcaStatus.
        /// </summary>
        public OcaStatus SetState(Oca.Occ.DataTypes.Worker.OcaMuteState state)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaMuteProxy_SetState((ushort)SessionID, (uint)var_targetONo, (OcaMuteState)(state));
        }

        /// <summary>
        /// Takes a handle supplied by the caller and no target object; nothing in this class
        /// produces a handle.
        /// </summary>
        public OcaStatus EndSetState(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaMuteProxy_EndSetState((ushort)SessionID, (uint)handle);
        }
    }
}
