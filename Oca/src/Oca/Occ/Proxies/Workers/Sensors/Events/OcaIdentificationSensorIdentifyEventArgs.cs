/*
 * Event data for an identify notification, passing session ID, context blob and emitter object
 * number straight to OcaEventArgs without adding fields.
 */
using framework = Oca.Occ.DataTypes.Framework;
using dataTypes = Oca.Occ.DataTypes;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public class OcaIdentificationSensorIdentifyEventArgs : OcaEventArgs
    {
        /// <summary>
        /// Internal, so only this assembly can create these arguments.
        /// </summary>
        internal OcaIdentificationSensorIdentifyEventArgs(framework.OcaSessionID sessionID, dataTypes.OcaBlob context, framework.OcaONo emitterONo) : base(sessionID, context, emitterONo) { }

    }
}
