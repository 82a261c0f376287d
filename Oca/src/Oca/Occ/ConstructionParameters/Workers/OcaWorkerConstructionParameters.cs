/*
 * Abstract worker layer with no state. Both constructors, including the serialization one that
 * takes SerializationInfo and StreamingContext, only chain to OcaRootConstructionParameters.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers
{
    /// <summary>
    /// Construction parameters common to all workers.
    /// </summary>
    [Serializable()]
    public abstract class OcaWorkerConstructionParameters : Oca.Occ.ConstructionParameters.OcaRootConstructionParameters
    {
        protected OcaWorkerConstructionParameters() : base()
        {
        }

        protected OcaWorkerConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
