using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that control
    /// an unsigned 16-bit integer.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaUint16ActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// The two 2-byte settings sit at offsets 56 and 58; the second follows the first directly
        /// because a ushort takes 2 bytes.
        /// </summary>
        private unsafe global::OcaNative.OcaUint16ActuatorConstructionParameters* m_native;

        /// <summary>
        /// Only OnDeserialization reads these fields; it copies them into native memory through the
        /// setters.
        /// </summary>
        private OcaUint16 m_minSetting;
        private OcaUint16 m_maxSetting;
        #endregion

        #region Properties
        public unsafe OcaUint16 MinSetting
        {
            get
            {
                OcaUint16 value = (OcaUint16)(*(ushort*)(((byte*)Native) + 56));
                // Keeps this wrapper reachable until the read finishes, so it cannot be collected
                // or finalized during the native access.
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(ushort*)(((byte*)Native) + 56) = (ushort)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaUint16 MaxSetting
        {
            get
            {
                OcaUint16 value = (OcaUint16)(*(ushort*)(((byte*)Native) + 58));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                *(ushort*)(((byte*)Native) + 58) = (ushort)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            // Native memory is released only when disposing is false; an explicit call with true
            // leaves it alone.
            if (!disposing)
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // This is in finally so base cleanup runs even when ReleaseNative throws.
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
            base.GetObjectData(info, context);
            OcaUint16 minSetting = MinSetting;
            // The keys match the property names, and the values are read from native memory as it
            // stands now.
            info.AddValue("MinSetting", minSetting);
            OcaUint16 maxSetting = MaxSetting;
            info.AddValue("MaxSetting", maxSetting);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // The setters write through Native, so the native structure must exist after
            // base.OnDeserialization.
            MinSetting = m_minSetting;
            MaxSetting = m_maxSetting;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Returns null until m_native is assigned.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
