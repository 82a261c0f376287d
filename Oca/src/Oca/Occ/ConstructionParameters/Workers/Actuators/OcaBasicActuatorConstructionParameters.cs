/*
 * Abstract layer for basic actuators that holds nothing itself. Both constructors pass straight to
 * OcaActuatorConstructionParameters, and the (info, context) one forwards the serialization data
 * unchanged up the chain.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// Construction parameters common to all basic actuators.
    /// </summary>
    [Serializable()]
    public abstract class OcaBasicActuatorConstructionParameters : Oca.Occ.ConstructionParameters.Workers.Actuators.OcaActuatorConstructionParameters
    {
        protected OcaBasicActuatorConstructionParameters() : base()
        {
        }

        protected OcaBasicActuatorConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
