/*
 * Managed wrapper around a native global block type identifier. Equality is decided by a native
 * comparison through JniNative. The hash combines Authority and ID, and serialization stores the
 * same two values under the keys "Authority" and "ID". Instances are built from a raw native
 * pointer by the explicit conversion, and op_Implicit hands that pointer back. Dispose releases
 * the native object only on the non-disposing path.
 */
namespace Oca.Occ.DataTypes.BlockMatrix
{
    using System;
    using Oca.Occ.DataTypes.Framework;

    [System.Serializable]
    public sealed partial class OcaGlobalBlockTypeIdentifier : System.Runtime.Serialization.ISerializable
    {
        // members
        private unsafe global::OcaNative.OcaGlobalBlockTypeIdentifier* m_native;


        // methods
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public sealed override bool Equals(object obj)
        {
            // The overloaded != is used here, so a null obj or an object of another type gives
            // false before any cast is attempted.
            bool bIsEqual = obj as OcaGlobalBlockTypeIdentifier != default(OcaGlobalBlockTypeIdentifier);

            if (bIsEqual == true)
            {
                // The cast is safe at this point; equality is decided by operator== and so by the
                // native comparison.
                bIsEqual = (this == (OcaGlobalBlockTypeIdentifier)obj);
            }
            return (bool)bIsEqual;
        }

        public sealed override int GetHashCode()
        {
            OcaUint32 ID = this.ID;
            // XOR of the Authority and ID hashes, so identifiers with the same Authority and ID
            // get the same hash.
            return (this.Authority.GetHashCode() ^ ID.GetHashCode());
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // These key names are what any reader of the stored data must use to get the values
            // back.
            info.AddValue("Authority", (object)this.Authority);
            OcaUint32 ID = this.ID;
            info.AddValue("ID", (object)ID);
            return;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaGlobalBlockTypeIdentifier* op_Implicit()
        {
            // Returns the wrapped pointer itself; this object still owns it, so callers must keep
            // the wrapper alive while they use the pointer.
            return this.m_native;
        }

        public static unsafe explicit operator OcaGlobalBlockTypeIdentifier(global::OcaNative.OcaGlobalBlockTypeIdentifier* value)
        {
            // Wraps the given native pointer in a new managed instance.
            return new OcaGlobalBlockTypeIdentifier(value);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static unsafe bool operator ==(OcaGlobalBlockTypeIdentifier lhs, OcaGlobalBlockTypeIdentifier rhs)
        {
            // Both non-null: native comparison. Left null: equal only if right is also null. Left
            // non-null and right null: stays false.
            bool bEqual = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    bEqual = global::OcaNative.JniNative.OcaGlobalBlockTypeIdentifierop_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                bool bNull = (null == (object)rhs);

                bEqual = bNull;
            }
            // Keeps both wrappers reachable until the native comparison has returned, so neither
            // native object can be released by finalization during the call.
            System.GC.KeepAlive((object)lhs);
            System.GC.KeepAlive((object)rhs);
            return bEqual;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(OcaGlobalBlockTypeIdentifier lhs, OcaGlobalBlockTypeIdentifier rhs)
        {
            // Defined as the negation of ==, so the two operators always agree.
            bool bEqual = (lhs == rhs);
            return (bool)(!bEqual);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only the non-disposing path releases the native object; a call with true does
            // nothing here.
            if (!disposing)
            {
                this.ReleaseNative();
            }
            return;
        }
    }
}
