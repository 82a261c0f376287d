/*
 * Keeps the construction parameters of a 64-bit float actuator in a native struct and surfaces its
 * setting range as OcaFloat64 properties. The getters and setters cast Native to the
 * float64-specific struct and convert between OcaFloat64 and double. GC.KeepAlive follows each
 * pointer access. GetObjectData writes the current native values into the serialization info after
 * the base entries. OnDeserialization copies m_minSetting and m_maxSetting into native memory
 * after base.OnDeserialization.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaFloat64ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaFloat64 MinSetting
        {
            // The double field is read and converted before GC.KeepAlive, which keeps the object
            // alive across the native read.
            get { OcaFloat64 value = (OcaFloat64) ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Written as double into native memory. The setter does not compare it against
            // MaxSetting.
            set { ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->minSetting = (double) value; GC.KeepAlive(this); }
        }

        public OcaFloat64 MaxSetting
        {
            get { OcaFloat64 value = (OcaFloat64) ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->maxSetting = (double) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base entries go in first, then the two setting bounds read live from native memory.
            base.GetObjectData(info, context);
            OcaFloat64 minSetting = this.MinSetting;
            // The entry names act as lookup keys for the stored values, so changing them breaks
            // reading data saved under the old names.
            info.AddValue("MinSetting", (object) minSetting);
            OcaFloat64 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // Runs after the whole object graph is deserialized. The base restores its fields,
            // then both doubles are written from the managed fields.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->minSetting = (double) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaFloat64ActuatorConstructionParameters*) Native)->maxSetting = (double) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Typed as the float64 native struct. Native returns it as the root pointer type that the
        /// override requires.
        /// </summary>
        private global::OcaNative.OcaFloat64ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Values that OnDeserialization pushes into native memory. The properties bypass them and
        /// use native memory.
        /// </summary>
        private OcaFloat64 m_minSetting;
        private OcaFloat64 m_maxSetting;

        #endregion

    }
}
