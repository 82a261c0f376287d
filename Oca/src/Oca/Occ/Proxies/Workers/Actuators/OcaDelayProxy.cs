/*
 * Sets the delay time of one target object through the native delay proxy. Every call returns the
 * native status cast to OcaStatus.
 */
namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies;

    public class OcaDelayProxy : Oca.Occ.Proxies.Workers.Actuators.OcaActuatorProxy
    {

        public OcaDelayProxy(
            OcaSessionID sessionID,
            OcaONo targetONo
            ) : base(
                   sessionID,
                   targetONo
                   )
        {
        }


        /// <summary>
        /// The time is cast to a float before the native call, together with the session ID and the
        /// target object number read from TargetONo.
        /// </summary>
        public OcaStatus SetDelayTime(
            OcaTimeInterval time
            )
        {
            OcaONo targetONo = TargetONo;
            return (OcaStatus)global::OcaNative.OcaDelayProxy.SetDelayTime(
                (ushort)SessionID,
                (uint)targetONo,
                (float)time
                );
        }


        /// <summary>
        /// Passes the session ID and handle only; the target object number is not used here.
        /// </summary>
        public OcaStatus EndSetDelayTime(
            OcaUint32 handle
            )
        {
            return (OcaStatus)global::OcaNative.OcaDelayProxy.EndSetDelayTime(
                (ushort)SessionID,
                (uint)handle
                );
        }
    }
}
