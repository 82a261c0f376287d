/*
 * Sends polarity-state commands for one target object in one session to the native layer and
 * returns the native status code as OcaStatus.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public class OcaPolarityProxy : OcaActuatorProxy
    {
        public OcaPolarityProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// The target number is read once into a local, then narrowed to uint alongside the ushort
        /// session.
        /// </summary>
        public OcaStatus SetState(Oca.Occ.DataTypes.Worker.OcaPolarityState state)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaPolarityProxy_SetState((ushort)SessionID, (uint)var_targetONo, (OcaPolarityState)(state));
        }

        /// <summary>
        /// Passes only the session and the handle supplied by the caller; this class never produces
        /// a handle.
        /// </summary>
        public OcaStatus EndSetState(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPolarityProxy_EndSetState((ushort)SessionID, (uint)handle);
        }
    }
}
