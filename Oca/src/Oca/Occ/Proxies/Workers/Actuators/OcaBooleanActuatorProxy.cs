/*
 * Sends boolean setting changes for one target object through the native boolean actuator proxy,
 * returning each native status as an OcaStatus.
 */
namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies;

    public class OcaBooleanActuatorProxy : Oca.Occ.Proxies.Workers.Actuators.OcaBasicActuatorProxy
    {

        public OcaBooleanActuatorProxy(
            OcaSessionID sessionID,
            OcaONo targetONo
            ) : base(
                   sessionID,
                   targetONo
                   )
        {
        }


        /// <summary>
        /// Reads TargetONo once, casts the session, object number and value to native primitives,
        /// and returns the native call's status.
        /// </summary>
        public OcaStatus SetSetting(
            OcaBoolean setting
            )
        {
            OcaONo targetONo = TargetONo;
            return (OcaStatus)global::OcaNative.OcaBooleanActuatorProxy.SetSetting(
                (ushort)SessionID,
                (uint)targetONo,
                (bool)setting
                );
        }


        /// <summary>
        /// Needs only the session ID and the given handle. The target object number is not passed.
        /// </summary>
        public OcaStatus EndSetSetting(
            OcaUint32 handle
            )
        {
            return (OcaStatus)global::OcaNative.OcaBooleanActuatorProxy.EndSetSetting(
                (ushort)SessionID,
                (uint)handle
                );
        }
    }
}
