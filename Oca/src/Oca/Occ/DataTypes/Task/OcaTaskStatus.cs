using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Task
{
    [Serializable]
    public unsafe sealed partial class OcaTaskStatus : ISerializable
    {
        /// <summary>
        /// Native status allocated by the constructors as a 40-byte block; it stays null if
        /// allocation returned null.
        /// </summary>
        private unsafe global::OcaNative.OcaTaskStatus* m_native;

        /// <summary>
        /// Constructs an instance over a serialized stream
        /// </summary>
        /// <param name="info">Information about a serialized instance.</param>
        /// <param name="context">A source for and destination of serialized streams </param>
        /// <remarks> Construct instance by delegating to the value-wrapped native constructor. </remarks>
        protected OcaTaskStatus(SerializationInfo info, StreamingContext context)
        {
            m_native = default(global::OcaNative.OcaTaskStatus*);
            global::OcaNative.OcaTaskStatus* pOcaTaskStatus = default(global::OcaNative.OcaTaskStatus*);
            // The keys "State" and "Parameter" and their types must match what serialization
            // writes.
            Oca.Occ.DataTypes.OcaTaskState native = (Oca.Occ.DataTypes.OcaTaskState)info.GetValue("State", typeof(Oca.Occ.DataTypes.OcaTaskState));
            Oca.Occ.DataTypes.OcaBlob blob = (Occ.DataTypes.OcaBlob)info.GetValue("Parameter", typeof(Oca.Occ.DataTypes.OcaBlob));
            // This size must equal the size passed to Free below.
            pOcaTaskStatus = (global::OcaNative.OcaTaskStatus*)global::OcaNative.MemoryManager.Allocate(40U);
            // Set only after TaskStatusConstruct returns. A throw frees the block in finally;
            // success hands it to m_native.
            bool completed = false;
            try
            {
                if (pOcaTaskStatus != null)
                {
                    global::OcaNative.OcaTaskStatus* result;
                    // blob.op_Implicit() yields the blob's native pointer, which the native
                    // constructor reads during this call.
                    result = global::OcaNative.NativeMethods.TaskStatusConstruct(pOcaTaskStatus, (global::OcaNative.OcaTaskState)native, blob.op_Implicit());
                    completed = true;
                    this.m_native = result;
                }
                else
                {
                    this.m_native = null;
                    completed = true;
                }
            }
            finally
            {
                if (!completed)
                {
                    global::OcaNative.MemoryManager.Free(pOcaTaskStatus, 40U);
                }
            }
            // Keeps blob reachable until the native constructor has finished with its pointer, so
            // blob's finalizer cannot run first.
            GC.KeepAlive(blob);
        }

        /// <summary>
        /// The object equality comparison.
        /// </summary>
        /// <param name="obj">The other object of comparison.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public sealed override bool Equals(Object obj)
        {
            OcaTaskStatus o = obj as OcaTaskStatus;

            // for result != true the statement is immediately false
            bool result = null == o ? false : true;
            if (result)
            {
                // Delegates to operator ==, so equality is decided by native code.
                result = this == o;
            }
            return result;
        }

        #region native type operator set.

        /// <summary>
        /// Returns the raw pointer without copying. It is valid only while this wrapper remains
        /// reachable.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe implicit operator global::OcaNative.OcaTaskStatus*(OcaTaskStatus value)
        {
            return value.m_native;
        }

        public static explicit operator OcaTaskStatus(global::OcaNative.OcaTaskStatus* value)
        {
            return new OcaTaskStatus(value);
        }

        #endregion

        #region comparison operator set

        /// <summary>
        /// Equality comparison. lhs == rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Both null returns true. Native equality is delegated. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(OcaTaskStatus lhs, OcaTaskStatus rhs)
        {
            bool result = false;
            // The object casts keep these as reference checks instead of recursive calls to this
            // operator.
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    result = global::OcaNative.NativeMethods.TaskStatusEquals(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = null == (object)rhs ? true : result;
            }
            // Keeps both wrappers alive until the native comparison has returned.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return result;
        }

        /// <summary>
        /// Inverse equality comparison. lhs != rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Both null returns false. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(OcaTaskStatus lhs, OcaTaskStatus rhs)
        {
            return !(lhs == rhs);
        }

        #endregion


        /// <summary>
        /// Finalizer delegation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        ~OcaTaskStatus()
        {
            this.FinalizeNative();
        }
    }
}
