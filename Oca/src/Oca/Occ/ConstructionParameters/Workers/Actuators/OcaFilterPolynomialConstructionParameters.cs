/*
 * Exposes the construction parameters of a polynomial filter actuator as managed properties that
 * read and write directly in a native struct reached through the Native pointer. Each getter and
 * setter casts Native back to the filter-specific native struct and converts between the managed
 * Oca value type and the native primitive field. Serialization goes through the same properties.
 * GetObjectData records the current native values under named entries. OnDeserialization first
 * lets the base class restore its part, then writes the m_ backing fields into native memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaFilterPolynomialConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Properties

        public OcaUint8 MaxOrder
        {
            // Reads the byte field from native memory and converts it to OcaUint8. GC.KeepAlive
            // comes after the read, so the object stays reachable until the access through the raw
            // pointer has finished.
            get { OcaUint8 value = (OcaUint8) ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxOrder; GC.KeepAlive(this); return value; }
            // The value is converted to byte, the width of the native maxOrder field, before it is
            // stored.
            set { ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxOrder = (byte) value; GC.KeepAlive(this); }
        }

        public OcaFrequency MinSampleRate
        {
            // The sample-rate bounds are held as float in native memory and converted to
            // OcaFrequency on each read. A get therefore always returns the current native value,
            // not a cached copy.
            get { OcaFrequency value = (OcaFrequency) ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->minSampleRate; GC.KeepAlive(this); return value; }
            // Writes go straight to native memory. Nothing here checks that MinSampleRate stays at
            // or below MaxSampleRate.
            set { ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->minSampleRate = (float) value; GC.KeepAlive(this); }
        }

        public OcaFrequency MaxSampleRate
        {
            get { OcaFrequency value = (OcaFrequency) ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxSampleRate; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxSampleRate = (float) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base entries are added first, so the info holds the inherited parameters alongside
            // the three filter values.
            base.GetObjectData(info, context);
            OcaUint8 maxOrder = this.MaxOrder;
            // Each value is boxed and stored under its property name. Anything that reads these
            // entries must use the same key strings, so renaming one separates it from data
            // already written under the old name.
            info.AddValue("MaxOrder", (object) maxOrder);
            OcaFrequency minSampleRate = this.MinSampleRate;
            info.AddValue("MinSampleRate", (object) minSampleRate);
            OcaFrequency maxSampleRate = this.MaxSampleRate;
            info.AddValue("MaxSampleRate", (object) maxSampleRate);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base class restores its native fields first. The three writes below then go
            // through the same Native pointer, cast to the filter struct.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxOrder = (byte) this.m_maxOrder;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->minSampleRate = (float) this.m_minSampleRate;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaFilterPolynomialConstructionParameters*) Native)->maxSampleRate = (float) this.m_maxSampleRate;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Typed as the derived native struct, so Native can hand out the root view while the
        /// properties cast back to reach maxOrder and the sample-rate fields.
        /// </summary>
        private global::OcaNative.OcaFilterPolynomialConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Managed copies that OnDeserialization writes into native memory. The property getters do
        /// not read them and go to native memory instead.
        /// </summary>
        private OcaUint8 m_maxOrder;
        private OcaFrequency m_minSampleRate;
        private OcaFrequency m_maxSampleRate;

        #endregion

    }
}
