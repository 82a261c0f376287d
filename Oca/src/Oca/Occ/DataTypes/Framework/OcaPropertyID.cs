/*
 * Managed wrapper around a native property identifier made of a definition level and a property
 * index. The values live only in the native object that m_native points to, and every getter reads
 * through that pointer. Equality is decided natively, and the hash combines the two values.
 * Serialization stores the two values under fixed keys, and the serialization constructor reads
 * the same keys back to build a new native object.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Framework
{
    [Serializable()]
    public sealed partial class OcaPropertyID : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Owned native object; every property, comparison and serialization step reads through
        /// this pointer.
        /// </summary>
        unsafe private global::OcaNative.OcaPropertyID* m_native;

        // Dispose method.
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // UnsafeDispose runs here only on the finalizer path, when disposing is false.
            if (!disposing)
            {
                UnsafeDispose();
            }
        }

        #region Serialization Constructor 
        /// <summary>
        /// Rebuilds the native object from the "DefLevel" and "PropertyIndex" entries written by
        /// GetObjectData; a missing entry makes GetValue throw.
        /// </summary>
        unsafe protected OcaPropertyID(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The pointer is given a defined value before the try, so the catch block passes
            // something known to Dispose if creation throws.
            m_native = (global::OcaNative.OcaPropertyID*)0;

            try
            {
                m_native = global::OcaNative.NativeMethods.OcaPropertyID_Create(
                    (ushort)(OcaUint16)info.GetValue("DefLevel", typeof(OcaUint16)),
                    (ushort)(OcaUint16)info.GetValue("PropertyIndex", typeof(OcaUint16)));
            }
            catch
            {
                global::OcaNative.NativeMethods.OcaPropertyID_Dispose(m_native);
                throw;
            }
        }
        #endregion

        #region Explicit Operators
        /// <summary>
        /// Exposes the raw native pointer so other wrappers can pass this ID to native calls;
        /// callers must keep this object alive while they use it.
        /// </summary>
        [SpecialName()]
        unsafe public global::OcaNative.OcaPropertyID* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps an existing native pointer in a new managed instance.
        /// </summary>
        unsafe public static explicit operator OcaPropertyID(global::OcaNative.OcaPropertyID* value)
        {
            return new OcaPropertyID(value);
        }
        #endregion

        #region Properties
        unsafe public OcaUint16 DefLevel
        {
            get
            {
                OcaUint16 value = (OcaUint16)global::OcaNative.NativeMethods.OcaPropertyID_get_DefLevel(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaUint16 PropertyIndex
        {
            get
            {
                OcaUint16 value = (OcaUint16)global::OcaNative.NativeMethods.OcaPropertyID_get_PropertyIndex(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// True only when obj is a non-null OcaPropertyID that the == operator reports as equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        sealed public override bool Equals(object obj)
        {
            OcaPropertyID castObj = obj as OcaPropertyID;

            bool isValid = (null != castObj);

            if (isValid)
            {
                isValid = (this == castObj);
            }

            return isValid;
        }

        /// <summary>
        /// XOR of the two field hashes; since XOR is order-free, IDs whose level and index are
        /// swapped produce the same hash.
        /// </summary>
        sealed public override int GetHashCode()
        {
            OcaUint16 propertyIndex = this.PropertyIndex;
            return propertyIndex.GetHashCode() ^ this.DefLevel.GetHashCode();
        }

        /// <summary>
        /// The key names must match the ones the serialization constructor reads, or
        /// deserialization fails.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            OcaUint16 defLevel = this.DefLevel;
            info.AddValue("DefLevel", (object)defLevel);
            OcaUint16 propertyIndex = this.PropertyIndex;
            info.AddValue("PropertyIndex", (object)propertyIndex);
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public static bool operator ==(OcaPropertyID lhs, OcaPropertyID rhs)
        {
            bool areEqual = false;

            // Both non-null: native comparison; both null: equal; exactly one null: not equal.
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    areEqual = global::OcaNative.NativeMethods.OcaPropertyID_op_Equal(lhs.m_native, rhs.m_native);
                }
            }
            else if (null == (object)rhs)
            {
                areEqual = true;
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return areEqual;
        }

        /// <summary>
        /// Defined as the negation of == so the two operators cannot disagree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(OcaPropertyID lhs, OcaPropertyID rhs)
        {
            return !(lhs == rhs);
        }
        #endregion
    }
}
