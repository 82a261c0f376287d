/*
 * Wraps a 64-byte native counter object reached through a pointer and exposes it to managed code
 * with value-style equality and serialization. Each managed constructor allocates the native
 * block, constructs it in place (from a name and value, or by copying another counter's native
 * object), and frees the block if construction throws. Equality hands both native pointers to a
 * native comparison. Serialization writes Name and Value, and the serialization constructor
 * rebuilds a new native object from those two entries.
 */
namespace Ixdalin.Omneo.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.DataTypes;
    
    [Serializable]
    public sealed unsafe partial class OmneoServiceCounter : ISerializable
    {
        /// <summary>
        /// Native object owned by this wrapper; it stays null when the native allocation returns
        /// null, because construction is then skipped.
        /// </summary>
        [SecurityCritical]
        private global::OcaNative.OmneoServiceCounter* m_native = null;

        /// <summary>
        /// Reads the "Name" and "Value" entries that GetObjectData writes, then builds a new native
        /// counter in the same way as the name/value constructor.
        /// </summary>
        protected OmneoServiceCounter(SerializationInfo info, StreamingContext context)
        {
            OcaString name = (OcaString)info.GetValue("Name", typeof(OcaString));
            OcaUint32 value = (OcaUint32)info.GetValue("Value", typeof(OcaUint32));

            global::OcaNative.OmneoServiceCounter* counter = (global::OcaNative.OmneoServiceCounter*)global::OcaNative.NativeMethods.New(64UL);
            // Set only after Construct returns, so the finally block frees the 64-byte allocation
            // when Construct throws; a null allocation skips Construct and frees nothing.
            bool constructed = false;
            global::OcaNative.OmneoServiceCounter* result;
            try
            {
                result = (counter != null) ? global::OcaNative.NativeMethods.Construct(counter, (global::OcaNative.OcaString*)name.op_Implicit(), (uint)value) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    global::OcaNative.NativeMethods.Delete((void*)counter, 64UL);
                }
            }

            this.m_native = result;
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native release runs only when disposing is false.
            if (!disposing)
            {
                ReleaseNative();
            }
        }

        public OmneoServiceCounter(OmneoServiceCounter source)
        {
            if ((object)source == null)
            {
                throw new ArgumentNullException("source");
            }

            global::OcaNative.OmneoServiceCounter* counter = (global::OcaNative.OmneoServiceCounter*)global::OcaNative.NativeMethods.New(64UL);
            bool constructed = false;
            global::OcaNative.OmneoServiceCounter* result;
            try
            {
                // Copy-constructs from the source's native object rather than sharing its pointer.
                result = (counter != null) ? global::OcaNative.NativeMethods.Construct(counter, source.m_native) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    global::OcaNative.NativeMethods.Delete((void*)counter, 64UL);
                }
            }

            this.m_native = result;

            // Keeps source reachable until the native copy has finished reading source.m_native.
            GC.KeepAlive(source);
        }

        public OmneoServiceCounter(OcaString name, OcaUint32 value)
        {
            if ((object)name == null)
            {
                throw new ArgumentNullException("name");
            }

            global::OcaNative.OmneoServiceCounter* counter = (global::OcaNative.OmneoServiceCounter*)global::OcaNative.NativeMethods.New(64UL);
            bool constructed = false;
            global::OcaNative.OmneoServiceCounter* result;
            try
            {
                result = (counter != null) ? global::OcaNative.NativeMethods.Construct(counter, (global::OcaNative.OcaString*)name.op_Implicit(), (uint)value) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    global::OcaNative.NativeMethods.Delete((void*)counter, 64UL);
                }
            }

            this.m_native = result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool Equals(Object obj)
        {
            OmneoServiceCounter lhs = obj as OmneoServiceCounter;
            // A null argument or one of another type yields false; otherwise the == operator
            // compares the native contents.
            bool ret = (lhs == null) ? false : this == lhs;

            return ret;
        }
        
        public sealed override int GetHashCode()
        {
            // XOR of the Name and Value hashes, read through the properties.
            return this.Name.GetHashCode() ^
                   this.Value.GetHashCode();
        }

        [SecurityCritical]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is ignored and nothing is written.
            if (info != null)
            {
                info.AddValue("Name", (object)this.Name);
                info.AddValue("Value", (object)this.Value);
            }
        }
        
        [SpecialName]
        public global::OcaNative.OmneoServiceCounter* op_Implicit()
        {
            // Returns the raw pointer; this wrapper still holds it.
            return this.m_native;
        }

        public static explicit operator OmneoServiceCounter(global::OcaNative.OmneoServiceCounter* value)
        {
            return new OmneoServiceCounter(value);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(OmneoServiceCounter lhs, OmneoServiceCounter rhs)
        {
            bool ret = false;

            // Both non-null: native comparison; both null: true; exactly one null: the initial
            // false stands.
            if (((object)lhs != null) && ((object)rhs != null))
            {
                ret = global::OcaNative.NativeMethods.AreEqual(lhs.Native, rhs.Native);
            }
            else if (((object)lhs == null) && ((object)rhs == null))
            {
                ret = true;
            }
            
            // Keeps both wrappers alive until the native comparison has finished with their
            // pointers.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(OmneoServiceCounter lhs, OmneoServiceCounter rhs)
        {
            // Defined as the negation of ==, so null handling matches.
            return !(lhs == rhs);
        }

        protected global::OcaNative.OmneoServiceCounter* Native
        {
            get
            {
                return this.m_native;
            }
        }
        
    }
}
