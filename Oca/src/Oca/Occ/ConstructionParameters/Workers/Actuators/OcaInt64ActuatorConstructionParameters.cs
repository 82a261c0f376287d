/*
 * Exposes an Int64 actuator's construction parameters, held in a native struct, as OcaInt64
 * minimum and maximum setting properties. Each access casts Native to the int64-specific struct
 * and converts between OcaInt64 and long. GC.KeepAlive then keeps the object reachable through the
 * pointer access. GetObjectData stores the live native values after the base entries.
 * OnDeserialization lets the base restore its part, then writes m_minSetting and m_maxSetting into
 * native memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaInt64ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaInt64 MinSetting
        {
            // The long field is converted to OcaInt64 before GC.KeepAlive ends the guarded pointer
            // access.
            get { OcaInt64 value = (OcaInt64) ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Stored as a 64-bit long. No check keeps it at or below MaxSetting.
            set { ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->minSetting = (long) value; GC.KeepAlive(this); }
        }

        public OcaInt64 MaxSetting
        {
            get { OcaInt64 value = (OcaInt64) ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->maxSetting = (long) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base entries go in first, then the two 64-bit bounds read from native memory.
            base.GetObjectData(info, context);
            OcaInt64 minSetting = this.MinSetting;
            // The key names are how the values are found again, so renaming one loses data saved
            // under the old key.
            info.AddValue("MinSetting", (object) minSetting);
            OcaInt64 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base is restored first, then both long fields are written from the managed
            // fields through Native.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->minSetting = (long) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaInt64ActuatorConstructionParameters*) Native)->maxSetting = (long) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Points at the int64-specific native struct. Native hands it out as the root pointer
        /// type.
        /// </summary>
        private global::OcaNative.OcaInt64ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Managed copies that OnDeserialization writes into native memory. The getters do not read
        /// them.
        /// </summary>
        private OcaInt64 m_minSetting;
        private OcaInt64 m_maxSetting;

        #endregion

    }
}
