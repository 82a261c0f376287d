using System;
using Interop.DataTypes;
using Interop.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class adds no fields of its own. It only maps Native onto the identification actuator
    /// structure.
    /// </summary>
    [Serializable()]
    public unsafe class OcaIdentificationActuatorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Member Access

        private global::OcaIdentificationActuatorConstructionParameters* m_native;

        /// <summary>
        /// The root pointer must point to that identification actuator structure.
        /// </summary>
        protected override global::OcaRootConstructionParameters* Native
        {
            get { return (global::OcaRootConstructionParameters*) m_native; }
        }

        #endregion

    }
}
