/*
 * Client-side proxies for 64-bit and 8-bit integer actuators. Each converts the session ID, the
 * target object number and the setting to native primitives, calls the native library and returns
 * its result cast to OcaStatus. The two classes differ only in the setting type and the native
 * function they call.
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

    public unsafe class OcaInt64ActuatorProxy : OcaBasicActuatorProxy
    {
        public OcaInt64ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetSetting(OcaInt64 setting)
        {
            var targetONo = TargetONo;
            // The setting goes to native code as Int64, and the native result is cast to
            // OcaStatus.
            return (OcaStatus)global::OcaNative.NativeMethods.Int64ActuatorSetSetting((System.UInt16)SessionID, (System.UInt32)targetONo, (System.Int64)setting);
        }

        public OcaStatus EndSetSetting(OcaUint32 handle)
        {
            // Sends only the session and the handle; no target object number is passed.
            return (OcaStatus)global::OcaNative.NativeMethods.Int64ActuatorEndSetSetting((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }

    public unsafe class OcaInt8ActuatorProxy : OcaBasicActuatorProxy
    {
        public OcaInt8ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetSetting(OcaInt8 setting)
        {
            var targetONo = TargetONo;
            // OcaInt8 is passed as a signed byte, so the native side receives values in the range
            // -128 to 127.
            return (OcaStatus)global::OcaNative.NativeMethods.Int8ActuatorSetSetting((System.UInt16)SessionID, (System.UInt32)targetONo, (System.SByte)setting);
        }

        public OcaStatus EndSetSetting(OcaUint32 handle)
        {
            // As with the other End calls, only the session and the handle go to native code.
            return (OcaStatus)global::OcaNative.NativeMethods.Int8ActuatorEndSetSetting((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }
}
