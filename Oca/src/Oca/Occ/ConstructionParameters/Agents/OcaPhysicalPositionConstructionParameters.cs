/*
 * Holds the construction parameters for a physical-position agent as a managed wrapper around the
 * native object in m_native. The Native property hands that pointer to base-class code as the root
 * parameter type. GetObjectData writes the current, minimum and maximum position-and-rotation
 * values and the flags under fixed keys, after the base class's data. OnDeserialization then
 * pushes the values held in the m_ fields back through the matching properties.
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

namespace Oca.Occ.ConstructionParameters.Agents
{
    [Serializable]
    public partial class OcaPhysicalPositionConstructionParameters : OcaAgentConstructionParameters
    {
        /// <summary>
        /// Typed pointer to the native parameters object; Native upcasts it and Dispose releases
        /// it.
        /// </summary>
        unsafe private global::OcaNative.OcaPhysicalPositionConstructionParameters* m_native;
        private Oca.Occ.DataTypes.Agent.OcaPositionAndRotation m_positionAndRotation;
        private Oca.Occ.DataTypes.Agent.OcaPositionAndRotation m_minPositionAndRotation;
        private Oca.Occ.DataTypes.Agent.OcaPositionAndRotation m_maxPositionAndRotation;
        private Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags m_positionAndRotationFlags;


        #region ISerializable Members

        /// <summary>
        /// Base data goes first; the four keys written here are what deserialization reads back for
        /// this type.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("PositionAndRotation", PositionAndRotation);
            info.AddValue("MinPositionAndRotation", MinPositionAndRotation);
            info.AddValue("MaxPositionAndRotation", MaxPositionAndRotation);
            info.AddValue("PositionAndRotationFlags", PositionAndRotationFlags);
        }

        /// <summary>
        /// Runs the base step first, then assigns each buffered field through its property setter
        /// so the values take effect on the object.
        /// </summary>
        public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
            this.PositionAndRotation = m_positionAndRotation;
            this.MinPositionAndRotation = m_minPositionAndRotation;
            this.MaxPositionAndRotation = m_maxPositionAndRotation;
            this.PositionAndRotationFlags = m_positionAndRotationFlags;
            // The position-and-rotation buffers are cleared once their values have been handed to
            // the properties.
            m_positionAndRotation = null;
            m_minPositionAndRotation = null;
            m_maxPositionAndRotation = null;
        }
        #endregion



        #region Native
        /// <summary>
        /// Upcasts the typed pointer so inherited code can work on it as the common root parameter
        /// type.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion


        #region Release / Dispose
        /// <summary>
        /// Only the non-disposing path does work: it releases the native object; the disposing path
        /// has nothing managed to free.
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
                // Releases the native object that m_native points to.
                global::OcaNative.NativeMethods.OcaPhysicalPositionConstructionParameters_Release(m_native);
            }
        }
        #endregion
    }
}
