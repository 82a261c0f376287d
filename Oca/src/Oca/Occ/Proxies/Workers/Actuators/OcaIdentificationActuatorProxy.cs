/*
 * Client-side proxy for an identification actuator. Calls go straight to the native library with
 * the session ID and target object number, and each native result is cast to OcaStatus.
 */
namespace Oca.Occ.Proxies.Workers.Actuators
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.Proxies;
    using Oca.Occ.Proxies.Events;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

    public unsafe class OcaIdentificationActuatorProxy : OcaActuatorProxy
    {
        public OcaIdentificationActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetActive(OcaBoolean active)
        {
            var targetONo = TargetONo;
            // The OcaBoolean is converted to a plain bool for the native call.
            return (OcaStatus)global::OcaNative.NativeMethods.IdentificationActuatorSetActive((System.UInt16)SessionID, (System.UInt32)targetONo, (System.Boolean)active);
        }

        public OcaStatus EndSetActive(OcaUint32 handle)
        {
            // Passes only the session and the given handle, not the target or a value.
            return (OcaStatus)global::OcaNative.NativeMethods.IdentificationActuatorEndSetActive((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }
}
