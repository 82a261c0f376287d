/*
 * Exposes a signal generator's construction limits (two frequency ranges, a level range and a
 * sweep-time range) as eight floats stored in a native block. Each property reads or writes its
 * float directly at a fixed offset from Native, followed by GC.KeepAlive. GetObjectData snapshots
 * the live native values into the stream. OnDeserialization pushes the m_ staging fields back
 * through the setters once base restoration has run. Dispose releases the native block only on the
 * finalizer path.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that are a signal generator.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaSignalGeneratorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// Typed pointer to the native block. Native casts it to the root type for use by the base
        /// class.
        /// </summary>
        private unsafe global::OcaNative.OcaSignalGeneratorConstructionParameters* m_native;

        /// <summary>
        /// Staging values that OnDeserialization copies into native memory. Nothing else in this
        /// class reads them.
        /// </summary>
        private OcaFrequency m_minFrequency1;
        private OcaFrequency m_maxFrequency1;
        private OcaFrequency m_minFrequency2;
        private OcaFrequency m_maxFrequency2;
        private OcaDBz m_minLevel;
        private OcaDBz m_maxLevel;
        private OcaTimeInterval m_minSweepTime;
        private OcaTimeInterval m_maxSweepTime;
        #endregion

        #region Properties
        public unsafe OcaFrequency MinFrequency1
        {
            get
            {
                // The eight limits are consecutive 4-byte floats: frequency 1 at 56 and 60,
                // frequency 2 at 64 and 68, level at 72 and 76, sweep time at 80 and 84. Each
                // offset must match the native layout exactly.
                OcaFrequency value = (OcaFrequency)(*(float*)(((byte*)Native) + 56));
                // Keeps this object alive until the pointer access completes, so the finalizer
                // cannot free the block mid-read.
                GC.KeepAlive(this);
                return value;
            }
            // Writes the raw float with no validation. A minimum larger than its maximum is stored
            // as given.
            set
            {
                *(float*)(((byte*)Native) + 56) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaFrequency MaxFrequency1
        {
            get
            {
                OcaFrequency value = (OcaFrequency)(*(float*)(((byte*)Native) + 60));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 60) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaFrequency MinFrequency2
        {
            get
            {
                OcaFrequency value = (OcaFrequency)(*(float*)(((byte*)Native) + 64));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 64) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaFrequency MaxFrequency2
        {
            get
            {
                OcaFrequency value = (OcaFrequency)(*(float*)(((byte*)Native) + 68));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 68) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDBz MinLevel
        {
            get
            {
                // OcaDBz is stored as a plain float, converted by the explicit casts just like the
                // frequencies.
                OcaDBz value = (OcaDBz)(*(float*)(((byte*)Native) + 72));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 72) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDBz MaxLevel
        {
            get
            {
                OcaDBz value = (OcaDBz)(*(float*)(((byte*)Native) + 76));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 76) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MinSweepTime
        {
            get
            {
                // The sweep time is held as a float in native memory, so the value round-trips
                // with float precision.
                OcaTimeInterval value = (OcaTimeInterval)(*(float*)(((byte*)Native) + 80));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 80) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MaxSweepTime
        {
            get
            {
                OcaTimeInterval value = (OcaTimeInterval)(*(float*)(((byte*)Native) + 84));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 84) = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

        /// <summary>
        /// Hides the base Dispose(bool) with new. Calls through a base-class reference go to the
        /// base method instead of this one.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            // Work happens only when disposing is false, the finalizer path; a call with true
            // leaves the native block in place.
            if (!disposing)
            {
                // try/finally guarantees base.Dispose(false) even if ReleaseNative throws; the
                // corrupted-state attribute extends that to access violations.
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
            // Base fields go first. Each value is then read live from native memory, so the stream
            // reflects the block's current contents.
            base.GetObjectData(info, context);
            OcaFrequency minFrequency1 = MinFrequency1;
            // Keys must match the names used when reading the values back, one per limit.
            info.AddValue("MinFrequency1", minFrequency1);
            OcaFrequency maxFrequency1 = MaxFrequency1;
            info.AddValue("MaxFrequency1", maxFrequency1);
            OcaFrequency minFrequency2 = MinFrequency2;
            info.AddValue("MinFrequency2", minFrequency2);
            OcaFrequency maxFrequency2 = MaxFrequency2;
            info.AddValue("MaxFrequency2", maxFrequency2);
            OcaDBz minLevel = MinLevel;
            info.AddValue("MinLevel", minLevel);
            OcaDBz maxLevel = MaxLevel;
            info.AddValue("MaxLevel", maxLevel);
            OcaTimeInterval minSweepTime = MinSweepTime;
            info.AddValue("MinSweepTime", minSweepTime);
            OcaTimeInterval maxSweepTime = MaxSweepTime;
            info.AddValue("MaxSweepTime", maxSweepTime);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            // Base restoration runs first. The setters then write the eight staged values into the
            // block in the same order they were serialized.
            base.OnDeserialization(sender);
            MinFrequency1 = m_minFrequency1;
            MaxFrequency1 = m_maxFrequency1;
            MinFrequency2 = m_minFrequency2;
            MaxFrequency2 = m_maxFrequency2;
            MinLevel = m_minLevel;
            MaxLevel = m_maxLevel;
            MinSweepTime = m_minSweepTime;
            MaxSweepTime = m_maxSweepTime;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Returns m_native reinterpreted as the root type. All offsets above are measured from
            // this address.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
