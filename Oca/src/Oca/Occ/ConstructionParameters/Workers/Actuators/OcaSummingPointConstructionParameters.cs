/*
 * Holds the construction parameters for a summing-point actuator as a managed wrapper around the
 * native object in m_native, with no data beyond what the actuator base class carries. The Native
 * property gives base-class code the pointer as the root parameter type, and Dispose releases the
 * native object on its non-disposing path.
 */
using System;
using System.Security;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable]
    public partial class OcaSummingPointConstructionParameters : OcaActuatorConstructionParameters
    {
        /// <summary>
        /// Typed pointer to the native parameters object; Native upcasts it and Dispose releases
        /// it.
        /// </summary>
        unsafe private global::OcaNative.OcaSummingPointConstructionParameters* m_native;


        #region ISerializable Members

        /// <summary>
        /// Adds nothing beyond the base data, since this type has no serialized fields of its own.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion



        #region Native
        /// <summary>
        /// Upcasts the typed pointer so inherited code can treat it as the root parameter type.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion


        #region Release / Dispose
        /// <summary>
        /// Only the disposing == false path does work: it releases the native object through its
        /// release call.
        /// </summary>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // No managed resources to release
            }
            else
            {
                global::OcaNative.NativeMethods.OcaSummingPointConstructionParameters_Release(m_native);
            }
        }
        #endregion
    }
}
