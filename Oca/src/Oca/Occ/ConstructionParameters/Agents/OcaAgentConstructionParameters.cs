/*
 * Abstract base shared by agent construction parameters; it adds nothing to the root parameters
 * and only forwards both constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Agents
{
    /// <summary>
    /// Construction parameters common to all agents.
    /// </summary>
    [Serializable()]
    public abstract class OcaAgentConstructionParameters : Oca.Occ.ConstructionParameters.OcaRootConstructionParameters
    {
        protected OcaAgentConstructionParameters() : base()
        {
        }

        /// <summary>
        /// Serialization constructor; the root class restores the stored values.
        /// </summary>
        protected OcaAgentConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
