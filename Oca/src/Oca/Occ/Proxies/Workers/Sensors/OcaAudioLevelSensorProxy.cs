using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Workers.Sensors.Events;

namespace Oca.Occ.Proxies.Workers.Sensors
{
    /// <summary>
    /// Addresses the remote sensor by session and object number only. Each call passes both values
    /// to native code.
    /// </summary>
    public unsafe class OcaAudioLevelSensorProxy : Proxies.Workers.Sensors.OcaLevelSensorProxy
    {
        /// <summary>
        /// Construct the proxy using the specified session and target IDs.
        /// </summary>
        /// <param name="sessionID">The session identifier.</param>
        /// <param name="targetONo">The target object number.</param>
        public OcaAudioLevelSensorProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {

        }

        /// <summary>
        /// Asynchronously set a new metering law.
        /// </summary>
        /// <param name="law">The new law.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetLaw(Oca.Occ.DataTypes.Worker.OcaLevelMeterLaw law)
        {
            // Read once so the whole call uses a single target number.
            OcaONo targetONo = TargetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaAudioLevelSensorProxy_Native.oca_audio_level_sensor_proxy_set_law((ushort)SessionID, (uint)targetONo, (OcaLevelMeterLaw)law);
        }

        /// <summary>
        /// Complete a law change requested with SetLaw().
        /// </summary>
        /// <param name="handle">The command handle received when invoking SetLaw().</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetLaw(OcaUint32 handle)
        {
            // Only the session and the handle identify the pending change; the target number is
            // not sent again.
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaAudioLevelSensorProxy_Native.oca_audio_level_sensor_proxy_end_set_law((ushort)SessionID, (uint)handle);
        }
    }
}
