/*
 * Presents an Int8 actuator's construction parameters, stored in a native struct, as OcaInt8
 * minimum and maximum setting properties. Every getter and setter casts Native to the
 * int8-specific struct and converts between OcaInt8 and sbyte. GC.KeepAlive follows each pointer
 * use. GetObjectData captures the live native values after the base entries. OnDeserialization
 * restores the base first, then copies m_minSetting and m_maxSetting into native memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaInt8ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaInt8 MinSetting
        {
            // The sbyte field is converted to OcaInt8 before GC.KeepAlive, so the object stays
            // reachable during the read.
            get { OcaInt8 value = (OcaInt8) ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Stored as a signed 8-bit sbyte. The setter does not check it against MaxSetting.
            set { ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->minSetting = (sbyte) value; GC.KeepAlive(this); }
        }

        public OcaInt8 MaxSetting
        {
            get { OcaInt8 value = (OcaInt8) ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->maxSetting = (sbyte) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base entries are added before the two 8-bit bounds.
            base.GetObjectData(info, context);
            OcaInt8 minSetting = this.MinSetting;
            // The string keys must match the names used when the entries are read back.
            info.AddValue("MinSetting", (object) minSetting);
            OcaInt8 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base fields are restored first, then both sbyte fields are written from the
            // managed copies.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->minSetting = (sbyte) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaInt8ActuatorConstructionParameters*) Native)->maxSetting = (sbyte) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Int8-specific native struct pointer, returned by Native as the root struct type so the
        /// base view and the derived fields share one struct.
        /// </summary>
        private global::OcaNative.OcaInt8ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Values that OnDeserialization writes to native memory. The properties read native memory
        /// instead.
        /// </summary>
        private OcaInt8 m_minSetting;
        private OcaInt8 m_maxSetting;

        #endregion

    }
}
