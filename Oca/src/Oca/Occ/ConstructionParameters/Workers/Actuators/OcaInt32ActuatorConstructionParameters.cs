/*
 * Maps an Int32 actuator's construction parameters onto a native struct and exposes its setting
 * range as OcaInt32 properties. The getters and setters cast Native to the int32-specific struct
 * and convert between OcaInt32 and int. GC.KeepAlive follows each use of the pointer.
 * GetObjectData adds the current native values after the base data. OnDeserialization restores the
 * base class first and then writes m_minSetting and m_maxSetting back into native memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaInt32ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaInt32 MinSetting
        {
            // The int field is converted to OcaInt32 before GC.KeepAlive, so the object outlives
            // the native read.
            get { OcaInt32 value = (OcaInt32) ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Written as a 32-bit int. The setter does not compare it with MaxSetting.
            set { ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->minSetting = (int) value; GC.KeepAlive(this); }
        }

        public OcaInt32 MaxSetting
        {
            get { OcaInt32 value = (OcaInt32) ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->maxSetting = (int) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Inherited entries are written first, followed by the two bounds.
            base.GetObjectData(info, context);
            OcaInt32 minSetting = this.MinSetting;
            // These string keys identify the values and must match the names used on the reading
            // side.
            info.AddValue("MinSetting", (object) minSetting);
            OcaInt32 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base restores its fields, then both int fields are overwritten from the managed
            // copies.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->minSetting = (int) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaInt32ActuatorConstructionParameters*) Native)->maxSetting = (int) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Int32-specific native struct pointer, returned by Native as the root struct type.
        /// </summary>
        private global::OcaNative.OcaInt32ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Values that OnDeserialization writes to native memory. The properties bypass them and
        /// read native memory.
        /// </summary>
        private OcaInt32 m_minSetting;
        private OcaInt32 m_maxSetting;

        #endregion

    }
}
