/*
 * Wraps a native block-member record that pairs a member's object identification with the object
 * number of the container that holds it. Both constructors allocate and construct the native
 * record and keep its pointer in m_native. The properties then read fields directly from that
 * memory at fixed offsets, and equality is decided by a native comparison. GetObjectData and the
 * serialization constructor use the same two named values, so a deserialized instance is rebuilt
 * natively from the pair that was written.
 */
namespace Oca.Occ.DataTypes.BlockMatrix
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

    [Serializable]
    public sealed partial class OcaBlockMember : ISerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="memberObjectIdentification">Member object identification</param>
        /// <param name="containerObjectNumber">Container Object Number (ONo)</param>
        public unsafe OcaBlockMember(OcaObjectIdentification memberObjectIdentification, OcaONo containerObjectNumber)
        {
            // Cleared first so that m_native holds null rather than an undefined value until
            // construction has succeeded.
            m_native = null;

            // Only the identification is checked, because it is a reference that must yield a
            // native pointer; the container number is passed on as an unsigned 32-bit value.
            if ( null == memberObjectIdentification)
            {
                throw new ArgumentNullException("memberObjectIdentification");
            }

            global::OcaNative.OcaBlockMember* vReturn = null;
            // Raw allocation and native construction are separate steps, so a failure in the
            // second step must undo the first.
            global::OcaNative.OcaBlockMember* vNew = (global::OcaNative.OcaBlockMember*)global::OcaNative.UnsafeNativeMethods.@new(56u);
            try
            {
               if (null != vNew)
               {
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaBlockMember_Construct(vNew, memberObjectIdentification.op_Implicit(), (UInt32)containerObjectNumber);
               }
               else
               {
                  vReturn = null;
               }
            }
            catch (Exception)
            {
               // If the native constructor throws, the raw memory from @new is deleted before
               // rethrowing, so no half-built record remains and m_native stays null.
               if (null != vNew)
               {
                  global::OcaNative.UnsafeNativeMethods.delete((void*)vNew);
               }
               throw;
            }
            m_native = vReturn;

            // Keeps the identification reachable until the native constructor has finished using
            // the pointer taken from its op_Implicit.
            GC.KeepAlive(memberObjectIdentification);
        }

        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected unsafe OcaBlockMember(SerializationInfo info, StreamingContext context)
        {
            m_native = null;

            // These keys must match the names written in GetObjectData; GetValue throws a
            // SerializationException when a key is absent.
            OcaObjectIdentification memberObjectIdentification = (OcaObjectIdentification)info.GetValue("MemberObjectIdentification", typeof(OcaObjectIdentification));
            OcaONo containerObjectNo  = (OcaONo)info.GetValue("ContainerONo", typeof(OcaONo));


            global::OcaNative.OcaBlockMember* vReturn = null;
            global::OcaNative.OcaBlockMember* vNew = (global::OcaNative.OcaBlockMember*)global::OcaNative.UnsafeNativeMethods.@new(56u);
            try
            {
               if (null != vNew)
               {
                  // Rebuilds the native record the same way the public constructor does, but
                  // without its null check on the identification.
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaBlockMember_Construct(vNew, memberObjectIdentification.op_Implicit(), (UInt32)containerObjectNo);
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

            GC.KeepAlive(memberObjectIdentification);
        }

        /// <summary>
        /// Member object identification
        /// </summary>
        public unsafe OcaObjectIdentification MemberObjectIdentification
        {
            get
            {
                // Views the identification stored at a fixed offset inside this object's native
                // record, so the offset has to match the native layout.
                OcaObjectIdentification vReturn = (OcaObjectIdentification)(global::OcaNative.OcaObjectIdentification*)((byte*)m_native + 4);
                // Holds this wrapper alive until the pointer arithmetic on m_native is done.
                GC.KeepAlive(this);
                return vReturn;
            }
        }

        /// <summary>
        /// Container Object Number (ONo)
        /// </summary>
        public unsafe OcaONo ContainerObjectNumber
        {
            get
            {
                // The stored 32-bit value is read as signed and then reinterpreted as unsigned
                // with its bits unchanged, so a stored -1 comes back as 4294967295.
                OcaONo vReturn = (OcaONo)(UInt32)(*(Int32*)((byte*)m_native + 52));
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

            // A different type or a null argument makes rhs null, so the result is false.
            OcaBlockMember rhs = obj as OcaBlockMember;

            vReturn = (null != rhs);

            if ( vReturn)
            {
                // Delegates to the overloaded == operator, which lets native code compare the two
                // records.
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
            // Combines the two component hashes with XOR, for example 5 ^ 3 gives 6.
            return this.MemberObjectIdentification.GetHashCode() ^ this.ContainerObjectNumber.GetHashCode();
        }

        /// <summary>
        /// Adds a key-value pair usable in custom serialization.
        /// </summary>
        /// <param name="info">The name/value pair about the object to serialize.</param>
        /// <param name="context">The serialization context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor reads these same key names back.
            info.AddValue("MemberObjectIdentification", MemberObjectIdentification);
            info.AddValue("ContainerONo", ContainerObjectNumber);
        }

        public unsafe static explicit operator OcaBlockMember(global::OcaNative.OcaBlockMember* value)
        {
            // Wraps an existing native pointer by calling the constructor that takes a pointer.
            return new OcaBlockMember(value);
        }

        /// <summary>
        /// Hands out the raw pointer for native calls, so callers keep this object alive with
        /// GC.KeepAlive while they use it.
        /// </summary>
        public unsafe global::OcaNative.OcaBlockMember* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// The casts to object make the null tests compare references, so they do not recurse into
        /// this operator.
        /// </summary>
        public static unsafe bool operator == (OcaBlockMember lhs, OcaBlockMember rhs)
        {
            bool vReturn = false;

            // Two nulls are equal and exactly one null is unequal. Two instances are compared by
            // native code using their pointers.
            if ( null != (object)lhs)
            {
                if ( null != (object)rhs)
                {
                    vReturn = global::OcaNative.UnsafeNativeMethods.OcaBlockMember_Equals(lhs.m_native, rhs.m_native);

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
                    vReturn = true;
                }
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return vReturn;
        }

        public static bool operator != (OcaBlockMember lhs, OcaBlockMember rhs)
        {
            return !(lhs == rhs);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the non-disposing path releases the native object; a call with disposing true
            // does nothing in this method.
            if (!disposing)
            {
                ReleaseComObject();
            }
        }

        /// <summary>
        /// Pointer to the native record behind this wrapper. Every property reads through it.
        /// </summary>
        private unsafe global::OcaNative.OcaBlockMember* m_native;
    }
}
