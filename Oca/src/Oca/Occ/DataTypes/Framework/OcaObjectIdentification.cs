/*
 * Wraps a native object-identification record that is made of an object number and a class
 * identification. Construction allocates raw native memory and runs the native constructor on it,
 * and frees that memory again if the constructor throws. The resulting pointer backs every later
 * read. ONo and ClassIdentification read their fields straight out of the record at fixed offsets,
 * equality goes to a native comparison, and hashing XORs the two component hashes. Serialization
 * writes the pair under "ONo" and "ClassIdentification" and reloads it under the same names.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Framework
{
    [Serializable]
    public sealed partial class OcaObjectIdentification : ISerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oNo">Object Number (ONo)</param>
        /// <param name="classIdentification">Class identification</param>
        public unsafe OcaObjectIdentification(OcaONo oNo, OcaClassIdentification classIdentification)
        {
            // Starts from null, so the field is defined before the argument check can throw.
            m_native = null;

            // The class identification must supply a native pointer, so null is rejected before
            // any native memory is allocated.
            if ( null == classIdentification)
            {
                throw new ArgumentNullException("classIdentification");
            }

            global::OcaNative.OcaObjectIdentification* vReturn = null;
            // The allocation is kept separate from construction so that the catch below can free
            // it if construction fails.
            global::OcaNative.OcaObjectIdentification* vNew = (global::OcaNative.OcaObjectIdentification*)global::OcaNative.UnsafeNativeMethods.@new(48u);
            try
            {
               if (null != vNew)
               {
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaObjectIdentification_Construct(vNew, (UInt32)oNo, classIdentification.op_Implicit());
               }
               else
               {
                  vReturn = null;
               }
            }
            catch (Exception)
            {
               // Rolls back the raw allocation when the native constructor throws, then rethrows
               // the original exception unchanged.
               if (null != vNew)
               {
                  global::OcaNative.UnsafeNativeMethods.delete((void*)vNew);
               }
               throw;
            }
            m_native = vReturn;

            // Prevents the class identification from being collected while native code may still
            // be reading through its pointer.
            GC.KeepAlive(classIdentification);
        }

        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected unsafe OcaObjectIdentification(SerializationInfo info, StreamingContext context)
        {
            m_native = null;

            // Reads the values that GetObjectData stored; the key strings in both places must stay
            // identical.
            OcaONo oNo    = (OcaONo)info.GetValue("ONo", typeof(OcaONo));
            OcaClassIdentification classIdentification  = (OcaClassIdentification)info.GetValue("ClassIdentification", typeof(OcaClassIdentification));


            global::OcaNative.OcaObjectIdentification* vReturn = null;
            global::OcaNative.OcaObjectIdentification* vNew = (global::OcaNative.OcaObjectIdentification*)global::OcaNative.UnsafeNativeMethods.@new(48u);
            try
            {
               if (null != vNew)
               {
                  // The object number is passed by value as UInt32, and the class identification
                  // is passed by its native pointer.
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaObjectIdentification_Construct(vNew, (UInt32)oNo, classIdentification.op_Implicit());
               }
               else
               {
                  vReturn = null;
               }
            }
            catch (Exception)
            {
               if (null != vNew)
               {
                  global::OcaNative.UnsafeNativeMethods.delete((void*)vNew);
               }
               throw;
            }
            m_native = vReturn;

            GC.KeepAlive(classIdentification);
        }

        /// <summary>
        /// Object Number (ONo)
        /// </summary>
        public unsafe OcaONo ONo
        {
            get
            {
                // Reads the object number as a signed 32-bit integer and reinterprets its bits as
                // unsigned, so -2 becomes 4294967294.
                OcaONo vReturn = (OcaONo)(UInt32)(*(Int32*)((byte*)m_native + 4));
                GC.KeepAlive(this);
                return vReturn;
            }
        }

        /// <summary>
        /// Class identification
        /// </summary>
        public unsafe OcaClassIdentification ClassIdentification
        {
            get
            {
                // Points into this record at a fixed offset instead of reading a separate
                // allocation; the offset must follow the native layout.
                OcaClassIdentification vReturn = (OcaClassIdentification)(global::OcaNative.OcaClassIdentification*)((byte*)m_native + 8);
                GC.KeepAlive(this);
                return vReturn;
            }
        }

        /// <summary>
        /// Determines if the specified Object is equal to the current Object instance.
        /// </summary>
        /// <param name="obj">instance of Object to be compared.</param>
        /// <returns>true if Object is equal to the current Object, false otherwise.</returns>
        public sealed override bool Equals(object obj)
        {
            bool vReturn = false;

            // The as-cast turns a non-matching type or null into a null rhs, so Equals returns
            // false.
            OcaObjectIdentification rhs = obj as OcaObjectIdentification;

            vReturn = (null != rhs);

            if ( vReturn)
            {
                vReturn = (bool) (this == rhs);
            }

            return vReturn;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>An 32-bit signed integer hash code.</returns>
        public sealed override int GetHashCode()
        {
            // Uses XOR of the component hashes. Because XOR is order-independent, swapping which
            // hash is on the left gives the same result.
            return this.ClassIdentification.GetHashCode() ^ this.ONo.GetHashCode();
        }

        /// <summary>
        /// Adds a key-value pair usable in custom serialization.
        /// </summary>
        /// <param name="info">The name/value pair about the object to serialize.</param>
        /// <param name="context">The serialization context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes both fields through their property getters, so the values come from the
            // native record.
            info.AddValue("ONo", ONo);
            info.AddValue("ClassIdentification", ClassIdentification);
        }

        public unsafe static explicit operator OcaObjectIdentification(global::OcaNative.OcaObjectIdentification* value)
        {
            // Builds a managed wrapper around a native pointer that comes from the native side.
            return new OcaObjectIdentification(value);
        }

        /// <summary>
        /// Returns the wrapped pointer itself. Native calls that receive it need this object kept
        /// alive until they return.
        /// </summary>
        public unsafe global::OcaNative.OcaObjectIdentification* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// The casts to object give reference null checks, which avoids calling this operator
        /// recursively.
        /// </summary>
        public static unsafe bool operator == (OcaObjectIdentification lhs, OcaObjectIdentification rhs)
        {
            bool vReturn = false;

            if ( null != (object)lhs)
            {
                if ( null != (object)rhs)
                {
                    // Reached only when both sides are non-null; the native comparison decides
                    // equality.
                    vReturn = global::OcaNative.UnsafeNativeMethods.OcaObjectIdentification_Equals(lhs.m_native, rhs.m_native);

                }
            }
            else
            {
                if ( null != (object)rhs)
                {
                    vReturn = false;
                }
                else
                {
                    // Two null references are treated as equal.
                    vReturn = true;
                }
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return vReturn;
        }

        public static bool operator != (OcaObjectIdentification lhs, OcaObjectIdentification rhs)
        {
            return !(lhs == rhs);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The release happens only when disposing is false; with disposing true this method
            // does nothing.
            if (!disposing)
            {
                ReleaseComObject();
            }
        }

        /// <summary>
        /// Native record behind this wrapper, which the property getters dereference.
        /// </summary>
        private unsafe global::OcaNative.OcaObjectIdentification* m_native;
    }
}
