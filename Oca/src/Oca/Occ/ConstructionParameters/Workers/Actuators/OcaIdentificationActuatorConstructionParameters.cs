/*
 * Gives the identification actuator's construction parameters native backing. m_native points at
 * the identification-specific native struct, and Native returns it as the root struct pointer.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaIdentificationActuatorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Member Access

        private global::OcaNative.OcaIdentificationActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        #endregion

    }
}
