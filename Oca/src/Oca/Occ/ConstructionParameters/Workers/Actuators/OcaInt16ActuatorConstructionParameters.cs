/*
 * Exposes an Int16 actuator's construction parameters, held in a native struct, as OcaInt16
 * minimum and maximum setting properties. Each access casts Native to the int16-specific struct
 * and converts between OcaInt16 and short. GC.KeepAlive follows, so the object stays reachable
 * while the raw pointer is used. GetObjectData records the live native values after the base
 * entries. OnDeserialization restores the base and then writes m_minSetting and m_maxSetting into
 * native memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaInt16ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Properties

        public OcaInt16 MinSetting
        {
            // The short field is read and converted to OcaInt16 before GC.KeepAlive releases the
            // guarantee that the object is alive.
            get { OcaInt16 value = (OcaInt16) ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->minSetting; GC.KeepAlive(this); return value; }
            // Stored as a 16-bit short. Nothing checks that it stays at or below MaxSetting.
            set { ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->minSetting = (short) value; GC.KeepAlive(this); }
        }

        public OcaInt16 MaxSetting
        {
            get { OcaInt16 value = (OcaInt16) ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->maxSetting; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->maxSetting = (short) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base entries come first, then the two setting bounds read from native memory.
            base.GetObjectData(info, context);
            OcaInt16 minSetting = this.MinSetting;
            // The keys must match the names used to read the entries back, or the values are not
            // found.
            info.AddValue("MinSetting", (object) minSetting);
            OcaInt16 maxSetting = this.MaxSetting;
            info.AddValue("MaxSetting", (object) maxSetting);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // Runs after the whole graph is rebuilt. The base first, then both shorts are written
            // from the managed fields.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->minSetting = (short) this.m_minSetting;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaInt16ActuatorConstructionParameters*) Native)->maxSetting = (short) this.m_maxSetting;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Typed as the int16 native struct. Native returns the root view, and the properties cast
        /// back to reach the setting fields.
        /// </summary>
        private global::OcaNative.OcaInt16ActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Copies that OnDeserialization pushes into native memory. The getters read native memory
        /// directly.
        /// </summary>
        private OcaInt16 m_minSetting;
        private OcaInt16 m_maxSetting;

        #endregion

    }
}
