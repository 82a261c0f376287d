/*
 * Client-side proxy for a frequency actuator, addressed by session ID and target object number.
 * Each call converts its arguments to native primitives, calls the native library and casts the
 * returned code to OcaStatus.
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
    using Oca.Occ.DataTypes.Worker;

    public unsafe class OcaFrequencyActuatorProxy : OcaActuatorProxy
    {
        public OcaFrequencyActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetFrequency(OcaFrequency frequency)
        {
            var targetONo = TargetONo;
            // TargetONo is read once; session, target and frequency go to native code as UInt16,
            // UInt32 and a single-precision float.
            return (OcaStatus)global::OcaNative.NativeMethods.FrequencyActuatorSetFrequency((System.UInt16)SessionID, (System.UInt32)targetONo, (System.Single)frequency);
        }

        public OcaStatus EndSetFrequency(OcaUint32 handle)
        {
            // Takes only the session and a handle; no target object number is sent.
            return (OcaStatus)global::OcaNative.NativeMethods.FrequencyActuatorEndSetFrequency((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }
}
