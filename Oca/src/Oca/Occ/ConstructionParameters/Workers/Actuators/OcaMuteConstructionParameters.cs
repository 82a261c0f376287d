/*
 * Backs the mute actuator's construction parameters with a native struct. m_native holds the
 * mute-specific struct, and Native returns it as the root struct pointer.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaMuteConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Member Access

        private global::OcaNative.OcaMuteConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        #endregion

    }
}
