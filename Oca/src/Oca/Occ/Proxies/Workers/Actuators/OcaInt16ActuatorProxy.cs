/*
 * Client-side proxies for 16-bit and 32-bit integer actuators. Each converts the session ID, the
 * target object number and the setting to native primitives, calls the native library and returns
 * its result cast to OcaStatus. Both classes work the same way and differ only in the width of the
 * setting.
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

    public unsafe class OcaInt16ActuatorProxy : OcaBasicActuatorProxy
    {
        public OcaInt16ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetSetting(OcaInt16 setting)
        {
            var targetONo = TargetONo;
            // Sends the setting as Int16; the status is the native return value cast to OcaStatus.
            return (OcaStatus)global::OcaNative.NativeMethods.Int16ActuatorSetSetting((System.UInt16)SessionID, (System.UInt32)targetONo, (System.Int16)setting);
        }

        public OcaStatus EndSetSetting(OcaUint32 handle)
        {
            // Needs only the session and a handle; the target object number is not passed.
            return (OcaStatus)global::OcaNative.NativeMethods.Int16ActuatorEndSetSetting((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }

    public unsafe class OcaInt32ActuatorProxy : OcaBasicActuatorProxy
    {
        public OcaInt32ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }

        public OcaStatus SetSetting(OcaInt32 setting)
        {
            var targetONo = TargetONo;
            // Same call as the 16-bit proxy, but the setting goes to native code as Int32.
            return (OcaStatus)global::OcaNative.NativeMethods.Int32ActuatorSetSetting((System.UInt16)SessionID, (System.UInt32)targetONo, (System.Int32)setting);
        }

        public OcaStatus EndSetSetting(OcaUint32 handle)
        {
            // Like the 16-bit End call, it sends only the session and the handle.
            return (OcaStatus)global::OcaNative.NativeMethods.Int32ActuatorEndSetSetting((System.UInt16)SessionID, (global::System.UInt32)handle);
        }
    }
}
