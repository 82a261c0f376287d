/*
 * Presents a gain actuator's construction parameters, stored in a native struct, as OcaDB minimum
 * and maximum gain properties. Each getter and setter casts Native to the gain-specific struct and
 * converts between OcaDB and the native float. GC.KeepAlive then keeps the object reachable past
 * the pointer access. GetObjectData serializes the current native gains after the base entries.
 * OnDeserialization restores the base first and then copies m_minGain and m_maxGain into native
 * memory.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable()]
    public unsafe class OcaGainConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Properties

        public OcaDB MinGain
        {
            // The native minGain float is wrapped as OcaDB before GC.KeepAlive ends the guarded
            // pointer access.
            get { OcaDB value = (OcaDB) ((global::OcaNative.OcaGainConstructionParameters*) Native)->minGain; GC.KeepAlive(this); return value; }
            // Converted to float for storage. No ordering against MaxGain is checked.
            set { ((global::OcaNative.OcaGainConstructionParameters*) Native)->minGain = (float) value; GC.KeepAlive(this); }
        }

        public OcaDB MaxGain
        {
            get { OcaDB value = (OcaDB) ((global::OcaNative.OcaGainConstructionParameters*) Native)->maxGain; GC.KeepAlive(this); return value; }
            set { ((global::OcaNative.OcaGainConstructionParameters*) Native)->maxGain = (float) value; GC.KeepAlive(this); }
        }

        #endregion

        #region Serialization

        #region Serialization - Getobjectdata

        // Set up serialization
        // Implement this method to serialize data. The method is called
        // on serialization.
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The inherited entries are added before the gain bounds.
            base.GetObjectData(info, context);
            OcaDB minGain = this.MinGain;
            // The string keys identify the values in the info, so they must match the names used
            // when reading them back.
            info.AddValue("MinGain", (object) minGain);
            OcaDB maxGain = this.MaxGain;
            info.AddValue("MaxGain", (object) maxGain);
        }

        #endregion

        #region Serialization - Onderserialization

        // Implement this method to reset unmanaged code memory with the deserialized data. This method is called 
        // after all the object in the object graph have been deserialized.
        public override void OnDeserialization(object sender)
        {
            // The base restores its state first. Then both gain fields are written from the
            // managed copies through Native.
            base.OnDeserialization(sender);
            ((global::OcaNative.OcaGainConstructionParameters*) Native)->minGain = (float) this.m_minGain;
            GC.KeepAlive(this);
            ((global::OcaNative.OcaGainConstructionParameters*) Native)->maxGain = (float) this.m_maxGain;
            GC.KeepAlive(this);
        }

        #endregion

        #endregion

        #region Member Access

        /// <summary>
        /// Pointer to the gain-specific native struct, returned by Native as the root struct type.
        /// </summary>
        private global::OcaNative.OcaGainConstructionParameters* m_native;

        protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*) m_native; }
        }

        /// <summary>
        /// Managed values written into native memory by OnDeserialization. They are not read by the
        /// properties.
        /// </summary>
        private OcaDB m_minGain;
        private OcaDB m_maxGain;

        #endregion

    }
}
