using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that control
    /// string values.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaStringActuatorConstructionParameters : OcaBasicActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// This class adds one 16-bit setting to the basic actuator part; Native returns this
        /// pointer, which is null until assigned.
        /// </summary>
        private unsafe global::OcaNative.OcaStringActuatorConstructionParameters* m_native;

        private OcaUint16 m_maxLength;
        #endregion

        #region Properties
        public unsafe OcaUint16 MaxLength
        {
            get
            {
                // The read and the write must both use 2-byte ushort access at the same offset,
                // 56, to match the native field.
                OcaUint16 value = (OcaUint16)(*(ushort*)(((byte*)Native) + 56));
                // Keeps this wrapper reachable until the read is done, so it cannot be collected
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
        #endregion

        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            // Native memory is released only when disposing is false; base.Dispose(false) follows
            // in finally even if the release throws.
            if (!disposing)
            {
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
            base.GetObjectData(info, context);
            // The value is read from native memory at serialization time, so the stored value is
            // whatever the structure holds now.
            OcaUint16 maxLength = MaxLength;
            info.AddValue("MaxLength", maxLength);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // The setter writes through Native, so the native structure must exist once
            // base.OnDeserialization returns.
            MaxLength = m_maxLength;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
