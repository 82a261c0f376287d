/*
 * Wraps the construction parameters of a frequency actuator held in a native struct. The minimum
 * and maximum frequency are exposed as OcaFrequency properties over float fields. Every access
 * casts Native to the frequency-specific native struct and is followed by GC.KeepAlive, so the
 * pointer is used only while the object is reachable. GetObjectData saves the live native
 * frequencies after the base data. OnDeserialization writes m_minFrequency and m_maxFrequency back
 * into native memory after the base class restores its part.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaFrequencyActuatorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Properties

        public OcaFrequency MinFrequency
        {
            // The float field is converted to OcaFrequency on each read, so the result always
            // reflects the native memory at that moment.
            get { OcaFrequency value = (OcaFrequency) ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->minFrequency; GC.KeepAlive(this); return value; }
            // Stores the value as float. The minimum is not checked against MaxFrequency.
            set { ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->minFrequency = (float) value; GC.KeepAlive(this); }
        }

        public OcaFrequency MaxFrequency
        {
            get { OcaFrequency value = (OcaFrequency) ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->maxFrequency; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->maxFrequency = (float) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base data is written before the two frequency bounds.
            base.GetObjectData(info, context);
            OcaFrequency minFrequency = this.MinFrequency;
            // These names are the keys for the stored values and must stay in step with whatever
            // reads them back.
            info.AddValue("MinFrequency", (object) minFrequency);
            OcaFrequency maxFrequency = this.MaxFrequency;
            info.AddValue("MaxFrequency", (object) maxFrequency);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // Base fields are restored first, then both frequency bounds are written into the
            // native struct through the cast Native pointer.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->minFrequency = (float) this.m_minFrequency;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaFrequencyActuatorConstructionParameters*) Native)->maxFrequency = (float) this.m_maxFrequency;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Frequency-specific native struct pointer. Native exposes it as the root type, and the
        /// properties cast it back to reach minFrequency and maxFrequency.
        /// </summary>
        private global::OcaNative.OcaFrequencyActuatorConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Managed copies that OnDeserialization writes to native memory. The getters read native
        /// memory, not these.
        /// </summary>
        private OcaFrequency m_minFrequency;
        private OcaFrequency m_maxFrequency;

        #endregion

    }
}
