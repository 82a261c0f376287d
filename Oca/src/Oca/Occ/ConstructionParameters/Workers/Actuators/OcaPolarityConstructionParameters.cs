/*
 * Binds a polarity actuator's construction parameters to a native block held in m_native and adds
 * no properties of its own. Reading and serialization therefore go entirely through the base
 * class, which reaches the block via Native. Dispose releases the block on the finalizer path.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Oca.Occ.DataTypes;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    /// <summary>
    /// This class represents the construction parameters for all OCP.RI Actuator workers that control
    /// a polarity.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Many objects are required to implement this.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements IDispsable.")]
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Calls base class.")]
    [SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Calls base class on object deserialization.")]
    public partial class OcaPolarityConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Fields
        /// <summary>
        /// Typed pointer to the native block. It is reached only through Native, which casts it to
        /// the root type.
        /// </summary>
        private unsafe global::OcaNative.OcaPolarityConstructionParameters* m_native;
        #endregion

        #region Internal Properties
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Used here for internal purposes only.")]
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            // Reinterpreting the pointer lets base-class members read this block at their own
            // offsets.
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion

        /// <summary>
        /// Hides the base Dispose(bool) rather than overriding it. Only the disposing == false path
        /// releases the native block.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Base class is disposed via destructor.")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected new virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                // The finally makes base.Dispose(false) run even when ReleaseNative throws,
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
    }
}
