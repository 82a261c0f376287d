/*
 * Exposes a switch actuator's position range, position names and per-position enable flags, all
 * stored in a native block. The two ushort limits are read directly at fixed offsets but written
 * through native setter functions. The two lists are rebuilt as new read-only collections on every
 * get by the converters in Vectors.cs. Serialization snapshots the live values, and
 * OnDeserialization pushes the staged fields back through the setters, then drops the staged
 * collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that control
    /// a switch.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaSwitchConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// Typed pointer to the native block. It is also cast back to this type when calling the
        /// native setters.
        /// </summary>
        private unsafe global::OcaNative.OcaSwitchConstructionParameters* m_native;

        private OcaUint16 m_minPosition;
        private OcaUint16 m_maxPosition;
        /// <summary>
        /// Deserialized collections staged until OnDeserialization passes them to the setters.
        /// After that they are set to null.
        /// </summary>
        private ReadOnlyCollection<OcaString> m_positionNames;
        private ReadOnlyCollection<OcaBoolean> m_positionEnable;
        #endregion

        #region Properties
        public unsafe OcaUint16 MinPosition
        {
            get
            {
                // MinPosition is the ushort at offset 56 and MaxPosition the one at 58, two bytes
                // apart.
                OcaUint16 value = (OcaUint16)(*(ushort*)(((byte*)Native) + 56));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                // Unlike the getter, the setter goes through a native function instead of writing
                // offset 56 directly.
                global::OcaNative.NativeMethods.ocaswitchconstructionparameters_set_MinPosition((global::OcaNative.OcaSwitchConstructionParameters*)Native, (ushort)value);
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaUint16 MaxPosition
        {
            get
            {
                OcaUint16 value = (OcaUint16)(*(ushort*)(((byte*)Native) + 58));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                global::OcaNative.NativeMethods.ocaswitchconstructionparameters_set_MaxPosition((global::OcaNative.OcaSwitchConstructionParameters*)Native, (ushort)value);
                GC.KeepAlive(this);
            }
        }

        public unsafe ReadOnlyCollection<OcaString> PositionNames
        {
            get
            {
                // The string list starts at offset 60. The converter reads begin and end addresses
                // at +4 and +8 within it and divides their byte difference by 32; for example,
                // ends 96 bytes apart yield 3 names. Each get builds a fresh collection.
                ReadOnlyCollection<OcaString> value = NativeStringListConverter.ConvertNativeToManaged((global::OcaNative.NativeStringList*)(((byte*)Native) + 60));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                SetPositionNames(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaBoolean> PositionEnable
        {
            get
            {
                // The flag list starts at offset 76, 16 bytes after the string list. Its converter
                // asks native code for the size and fetches each element by index into a new
                // collection.
                ReadOnlyCollection<OcaBoolean> value = NativeBoolListConverter.ConvertNativeToManaged((global::OcaNative.NativeBoolList*)(((byte*)Native) + 76));
                GC.KeepAlive(this);
                return value;
            }
            set
            {
                // Writes go through SetPositionEnable rather than a direct memory write.
                SetPositionEnable(value);
            }
        }
        #endregion

        /// <summary>
        /// Hides the base Dispose(bool) with new. Only the disposing == false path releases the
        /// native block and then the base resources.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                // try/finally keeps base.Dispose(false) running even if ReleaseNative throws,
                // including corrupted-state exceptions.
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
            // Base data first. The collections stored are snapshots built from native memory at
            // this moment.
            base.GetObjectData(info, context);
            OcaUint16 minPosition = MinPosition;
            info.AddValue("MinPosition", minPosition);
            OcaUint16 maxPosition = MaxPosition;
            info.AddValue("MaxPosition", maxPosition);
            info.AddValue("PositionNames", PositionNames);
            info.AddValue("PositionEnable", PositionEnable);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> that initiated the callback.
        /// The functionality for this parameter is not currently implemented.</param>
        public override void OnDeserialization(object sender)
        {
            // Base restoration runs first; the limits and lists are then written through their
            // setters.
            base.OnDeserialization(sender);
            MinPosition = m_minPosition;
            MaxPosition = m_maxPosition;
            PositionNames = m_positionNames;
            PositionEnable = m_positionEnable;
            // Clearing the staging fields stops this object from keeping the deserialized
            // collections alive after they have been handed to the setters.
            m_positionNames = null;
            m_positionEnable = null;
        }
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Returns m_native reinterpreted as the root type. Offsets 56 to 76 above are measured
            // from it.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion
    }
}
