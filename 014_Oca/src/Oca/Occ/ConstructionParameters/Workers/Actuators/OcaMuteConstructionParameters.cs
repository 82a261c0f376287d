using System;
using Interop.DataTypes;
using Interop.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class adds no fields of its own. It only maps Native onto the mute structure.
    /// </summary>
    [Serializable()]
    public unsafe class OcaMuteConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Member Access

        private global::OcaMuteConstructionParameters* m_native;

        /// <summary>
        /// The root pointer must point to that mute structure.
        /// </summary>
        protected override global::OcaRootConstructionParameters* Native
        {
            get { return (global::OcaRootConstructionParameters*) m_native; }
        }

        #endregion

    }
}
