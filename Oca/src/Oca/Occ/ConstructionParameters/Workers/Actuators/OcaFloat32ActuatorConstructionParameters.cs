/*
 * Holds construction parameters for a 32-bit float actuator in a native struct and exposes its
 * setting range as OcaFloat32 properties. Every access casts Native to the float32-specific
 * struct, converts between OcaFloat32 and float, and calls GC.KeepAlive afterwards. GetObjectData
 * serializes the current native values after the base entries. OnDeserialization copies the m_
 * fields back into native memory after the base class has restored its own fields.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaFloat32ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaFloat32 MinSetting
        {
            // The native minSetting is converted to OcaFloat32 before GC.KeepAlive, so the object
            // cannot become unreachable while the pointer is still in use.
            get { OcaFloat32 value = (OcaFloat32) ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Stored as a plain float. No check ties MinSetting to MaxSetting, so a min above the
            // max is written unchanged.
            set { ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->minSetting = (float) value; GC.KeepAlive(this); }
        }

        public OcaFloat32 MaxSetting
        {
            get { OcaFloat32 value = (OcaFloat32) ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->maxSetting = (float) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base call runs first, so inherited entries are present before MinSetting and
            // MaxSetting are added.
            base.GetObjectData(info, context);
            OcaFloat32 minSetting = this.MinSetting;
            // The key strings must match the names used when the entries are read back, or the
            // stored values will not be found.
            info.AddValue("MinSetting", (object) minSetting);
            OcaFloat32 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base state is restored first. Then both float fields are overwritten from
            // m_minSetting and m_maxSetting.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->minSetting = (float) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaFloat32ActuatorConstructionParameters*) Native)->maxSetting = (float) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Points at the float32-specific native struct. Native returns it as the root struct
        /// pointer, and the properties cast it back.
        /// </summary>
        private global::OcaNative.OcaFloat32ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Managed holders that OnDeserialization writes into native memory. The property getters
        /// read native memory, not these fields.
        /// </summary>
        private OcaFloat32 m_minSetting;
        private OcaFloat32 m_maxSetting;

        #endregion

    }
}
