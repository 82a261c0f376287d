/*
 * Abstract actuator layer that adds no state of its own. The default constructor and the
 * serialization constructor, which deserialization invokes with the saved SerializationInfo, only
 * chain to the worker base.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// Construction parameters common to all actuators.
    /// </summary>
    [Serializable()]
    public abstract class OcaActuatorConstructionParameters : Oca.Occ.ConstructionParameters.Workers.OcaWorkerConstructionParameters
    {
        protected OcaActuatorConstructionParameters() : base()
        {
        }

        protected OcaActuatorConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
