/*
 * Holds the construction parameters for an impedance sensor, adding a minimum and maximum
 * impedance reading to the sensor base, as a managed wrapper around the native object in m_native.
 * Serialization writes both readings under "MinReading" and "MaxReading". After deserialization,
 * OnDeserialization pushes the buffered m_ readings through the properties and then clears the
 * buffers. Dispose releases the native object on its non-disposing path.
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

namespace Oca.Occ.ConstructionParameters.Workers.Sensors
{
    [Serializable]
    public partial class OcaImpedanceSensorConstructionParameters : OcaSensorConstructionParameters
    {
        /// <summary>
        /// Typed pointer to the native parameters object; Native upcasts it and Dispose releases
        /// it.
        /// </summary>
        unsafe private global::OcaNative.OcaImpedanceSensorConstructionParameters* m_native;
        /// <summary>
        /// Buffers for the reading range, consumed and cleared by OnDeserialization.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaImpedance m_minReading;
        private Oca.Occ.DataTypes.Worker.OcaImpedance m_maxReading;


        #region ISerializable Members

        /// <summary>
        /// Writes both readings after the base data under the keys this type uses.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("MinReading", MinReading);
            info.AddValue("MaxReading", MaxReading);
        }

        /// <summary>
        /// The base step runs first, then each buffered reading is applied through its setter.
        /// </summary>
        public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
            this.MinReading = m_minReading;
            this.MaxReading = m_maxReading;
            // Clears the buffers once their values have been handed to the properties.
            m_minReading = null;
            m_maxReading = null;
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
        /// Only the disposing == false path releases the native object.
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
                global::OcaNative.NativeMethods.OcaImpedanceSensorConstructionParameters_Release(m_native);
            }
        }
        #endregion
    }
}
