/*
 * Exposes a temperature actuator's minimum and maximum temperature, stored as two floats in a
 * native block. Each property dereferences Native at a fixed offset and then calls GC.KeepAlive.
 * GetObjectData snapshots these live values into the serialization stream. OnDeserialization
 * writes the m_ staging fields back through the setters after base restoration. Dispose releases
 * the native block only on the finalizer path, with base.Dispose(false) guarded by finally.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that are a temperature.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaTemperatureActuatorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// Typed pointer to the native block. Native casts it to the root type so the base class
        /// shares it.
        /// </summary>
        private unsafe global::OcaNative.OcaTemperatureActuatorConstructionParameters* m_native;

        /// <summary>
        /// Staging values read only by OnDeserialization, which copies them into native memory.
        /// </summary>
        private OcaTemperature m_minTemperature;
        private OcaTemperature m_maxTemperature;
        #endregion

        #region Properties
        public unsafe OcaTemperature MinTemperature
        {
            get
            {
                // MinTemperature is the float at offset 56 and MaxTemperature the float at 60;
                // OcaTemperature converts explicitly to and from float.
                OcaTemperature value = (OcaTemperature)(*(float*)(((byte*)Native) + 56));
                // Keeps the object reachable until the read ends, so the finalizer cannot free the
                // block under the pointer.
                GC.KeepAlive(this);
                return value;
            }
            // Writes directly with no check that min stays at or below max.
            set
            {
                *(float*)(((byte*)Native) + 56) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTemperature MaxTemperature
        {
            get
            {
                OcaTemperature value = (OcaTemperature)(*(float*)(((byte*)Native) + 60));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 60) = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

        /// <summary>
        /// Declared new, so it hides rather than overrides the base Dispose(bool). A call with
        /// disposing true does nothing here.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                // The finally runs base.Dispose(false) even if ReleaseNative throws; the
                // corrupted-state attribute extends this to access violations.
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #region ISerializable Members
        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data
        /// needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter is null.</exception>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                            System.Runtime.Serialization.StreamingContext context)
        {
            // Base data is written first, then both temperatures are read live from native memory.
            base.GetObjectData(info, context);
            OcaTemperature minTemperature = MinTemperature;
            // The key strings are the names the values are stored under, so any reader must use
            // the same ones.
            info.AddValue("MinTemperature", minTemperature);
            OcaTemperature maxTemperature = MaxTemperature;
            info.AddValue("MaxTemperature", maxTemperature);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            // Base restoration runs first, then the two staged temperatures are written into the
            // block through the setters.
            base.OnDeserialization(sender);
            MinTemperature = m_minTemperature;
            MaxTemperature = m_maxTemperature;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Returns m_native reinterpreted as the root type. Offsets 56 and 60 are measured from
            // this address.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
