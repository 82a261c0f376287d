/*
 * Exposes a native construction-parameter block for a pan-balance actuator as four float-valued
 * limits, read and written in place at fixed byte offsets from Native. Native returns the typed
 * m_native pointer cast to the root type, and each accessor dereferences it directly, then calls
 * GC.KeepAlive. GetObjectData reads the current limits out of native memory into the stream.
 * OnDeserialization copies the m_ staging fields back into native memory through the property
 * setters, after the base class has done its own restoration.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaPanBalanceConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// Typed pointer to the native block. Native exposes it cast to the root type, so
        /// base-class members and these properties work on the same memory.
        /// </summary>
        private unsafe global::OcaNative.OcaPanBalanceConstructionParameters* m_native;

        /// <summary>
        /// Staging values for the limits. In this class they are read only by OnDeserialization,
        /// which writes them into native memory through the setters.
        /// </summary>
        private OcaFloat32 m_minPosition;
        private OcaFloat32 m_maxPosition;
        private OcaDB m_minMidpointGain;
        private OcaDB m_maxMidpointGain;
        #endregion

        #region Properties
        public unsafe OcaFloat32 MinPosition
        {
            get
            {
                // Reads the 4-byte float at byte offset 56 of the native block. MaxPosition,
                // MinMidpointGain and MaxMidpointGain follow at 60, 64 and 68, one float apart, so
                // moving one offset shifts the meaning of its neighbours.
                OcaFloat32 value = (OcaFloat32)(*(float*)(((byte*)Native) + 56));
                // Keeps this object reachable until the read has finished, so the finalizer cannot
                // release the native block while the raw pointer is still in use.
                GC.KeepAlive(this);
                return value;
            }
            // Writes straight into native memory. No range check is made, and min is not checked
            // against max.
            set
            {
                *(float*)(((byte*)Native) + 56) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaFloat32 MaxPosition
        {
            get
            {
                OcaFloat32 value = (OcaFloat32)(*(float*)(((byte*)Native) + 60));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 60) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MinMidpointGain
        {
            get
            {
                // OcaDB is stored as a plain float in the same layout as the positions; the
                // explicit casts convert in both directions.
                OcaDB value = (OcaDB)(*(float*)(((byte*)Native) + 64));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 64) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MaxMidpointGain
        {
            get
            {
                OcaDB value = (OcaDB)(*(float*)(((byte*)Native) + 68));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(float*)(((byte*)Native) + 68) = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

        /// <summary>
        /// Declared with new, so it hides the base Dispose(bool) instead of overriding it: a call
        /// through a base-class reference reaches the base method. Only the disposing == false path
        /// does any work here.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                // try/finally makes base.Dispose(false) run even if ReleaseNative throws.
                // HandleProcessCorruptedStateExceptions lets this also hold for corrupted-state
                // exceptions such as access violations.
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
            // Base data is written first. Each limit is then read live from native memory, so the
            // stream holds the current values, not the m_ fields.
            base.GetObjectData(info, context);
            OcaFloat32 minPosition = MinPosition;
            // These key strings are the names the values are stored under. The positions use
            // MinPositionGain and MaxPositionGain, so any reader must use exactly these keys.
            info.AddValue("MinPositionGain", minPosition);
            OcaFloat32 maxPosition = MaxPosition;
            info.AddValue("MaxPositionGain", maxPosition);
            OcaDB minMidpointGain = MinMidpointGain;
            info.AddValue("MinMidpointGain", minMidpointGain);
            OcaDB maxMidpointGain = MaxMidpointGain;
            info.AddValue("MaxMidpointGain", maxMidpointGain);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            // Base state is restored first. Each staged value is then written through its setter
            // into the block that Native returns.
            base.OnDeserialization(sender);
            MinPosition = m_minPosition;
            MaxPosition = m_maxPosition;
            MinMidpointGain = m_minMidpointGain;
            MaxMidpointGain = m_maxMidpointGain;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Returns m_native unchanged, reinterpreted as the root type. Every byte offset in
            // this class is measured from this address.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
