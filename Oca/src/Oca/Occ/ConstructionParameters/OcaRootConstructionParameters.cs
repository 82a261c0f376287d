using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters
{
    /// <summary>
    /// Base of the serialisable wrappers over the native construction-parameter structures. The
    /// derived class owns the native structure and hands it out through Native.
    /// </summary>
    [Serializable()]
    public abstract class OcaRootConstructionParameters : ISerializable, IDeserializationCallback, IDisposable
    {
        protected OcaRootConstructionParameters()
        {
        }

        protected OcaRootConstructionParameters(SerializationInfo info, StreamingContext context)
        {
        }

        protected abstract unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        public virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// Frees the native structure that Native points at.
        /// </summary>
        protected unsafe void ReleaseNative()
        {
            global::OcaNative.OcaRootConstructionParameters* native = Native;
            if (null != native)
            {
                global::OcaNative.ManagedAdditionsNative.OcaRootConstructionParameters_Delete(native);
            }
        }

        protected void FinalizeNative()
        {
            ReleaseNative();
        }

        /// <summary>
        /// The finalizer step of the derived Dispose(false) paths; the native release itself is done
        /// by FinalizeNative before it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected new void Finalize()
        {
        }

        /// <summary>
        /// Only the finalizer path (disposing false) releases the native structure here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            ReleaseNative();
            GC.SuppressFinalize(this);
        }
    }
}
