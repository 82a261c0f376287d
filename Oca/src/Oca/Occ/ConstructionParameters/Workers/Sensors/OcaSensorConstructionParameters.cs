/*
 * Abstract sensor layer holding no state. Its default and serialization constructors only chain to
 * OcaWorkerConstructionParameters, passing any SerializationInfo and StreamingContext through
 * unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Sensors
{
    /// <summary>
    /// Construction parameters common to all sensors.
    /// </summary>
    [Serializable()]
    public abstract class OcaSensorConstructionParameters : Oca.Occ.ConstructionParameters.Workers.OcaWorkerConstructionParameters
    {
        protected OcaSensorConstructionParameters() : base()
        {
        }

        protected OcaSensorConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
