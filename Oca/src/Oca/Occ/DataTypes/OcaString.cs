/*
 * Keeps a string as a native string reached through m_native; each constructor creates or copies
 * one, and the finalizer destroys it. Reads go through Value, which asks native code for the
 * characters; equality, ordering and hashing all use those characters ordinally. Serialization
 * stores only the text, and the deserializing constructor rebuilds a fresh native string from it.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// OCA string: a managed object over a native string. A null OcaString and an OcaString
    /// holding an empty string are different values.
    /// </summary>
    [DebuggerDisplay("{Value}")]
    [Serializable]
    public sealed class OcaString : ISerializable, IComparable<OcaString>, IEquatable<OcaString>
    {
        /// <summary>
        /// Valid only while this object is alive; the finalizer destroys the native string and sets
        /// this field to null.
        /// </summary>
        private unsafe global::OcaNative.OcaString* m_native;

        /// <summary>
        /// ReleaseNative destroys the native string only when this is set; every constructor here
        /// sets it.
        /// </summary>
        private bool m_ownsNative;

        public unsafe OcaString(string value)
        {
            // This is cleared before the null check, so if ArgumentNullException is thrown the
            // finalizer finds nothing to release.
            m_native = null;
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            m_native = global::OcaNative.ManagedAdditionsNative.OcaString_Create(value);
            m_ownsNative = true;
        }

        /// <summary>
        /// A copy of another string, with a native string of its own.
        /// </summary>
        public OcaString(OcaString value)
            : this(null == (object)value ? null : value.Value)
        {
        }

        /// <summary>
        /// Reads the "Value" entry that GetObjectData wrote and builds a new native string; a null
        /// entry throws ArgumentNullException.
        /// </summary>
        private unsafe OcaString(SerializationInfo info, StreamingContext context)
            : this((string)info.GetValue("Value", typeof(string)))
        {
        }

        /// <summary>
        /// Wraps a native string that another native object owns (a field of it); a copy is taken so
        /// the managed value outlives that object.
        /// </summary>
        private unsafe OcaString(global::OcaNative.OcaString* value)
        {
            // The copy is owned here and freed by this wrapper's finalizer, apart from whatever
            // owns the source.
            m_native = global::OcaNative.ManagedAdditionsNative.OcaString_Copy(value);
            m_ownsNative = true;
        }

        ~OcaString()
        {
            ReleaseNative();
        }

        public unsafe string Value
        {
            get
            {
                string rvalue = global::OcaNative.ManagedAdditionsNative.OcaString_GetValue(m_native);
                // Keeps this wrapper reachable until the native read returns, so the finalizer
                // cannot destroy m_native mid-call.
                GC.KeepAlive(this);
                return rvalue;
            }
        }

        /// <summary>
        /// Hands out the pointer without giving up ownership; callers must keep this OcaString
        /// reachable while they use the pointer.
        /// </summary>
        public unsafe global::OcaNative.OcaString* Native
        {
            get
            {
                return m_native;
            }
        }

        public unsafe global::OcaNative.OcaString* _Native
        {
            get
            {
                return m_native;
            }
        }

        public unsafe global::OcaNative.OcaString* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaString(global::OcaNative.OcaString* value)
        {
            OcaString rvalue = null;
            if (null != value)
            {
                rvalue = new OcaString(value);
            }

            return rvalue;
        }

        /// <summary>
        /// Lets the string go straight to a native call that takes the native string.
        /// </summary>
        public static unsafe implicit operator global::OcaNative.OcaString*(OcaString value)
        {
            // A null OcaString becomes a null pointer; the cast to object avoids calling the
            // overloaded ==.
            global::OcaNative.OcaString* rvalue = null;
            if (null != (object)value)
            {
                rvalue = value.m_native;
            }

            return rvalue;
        }

        public static explicit operator string(OcaString value)
        {
            string rvalue = null;
            if (null != (object)value)
            {
                rvalue = value.Value;
            }

            return rvalue;
        }

        public override string ToString()
        {
            return Value;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", Value);
        }

        public int CompareTo(OcaString other)
        {
            // A non-null string sorts after null; otherwise ordinal order applies, so "B" comes
            // before "a" because 'B' is 66 and 'a' is 97.
            int rvalue = 1;
            if (null != (object)other)
            {
                rvalue = string.CompareOrdinal(Value, other.Value);
            }

            return rvalue;
        }

        public bool Equals(OcaString other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return this == (obj as OcaString);
        }

        public override int GetHashCode()
        {
            // Hashing the text gives equal hashes to strings that match ordinally.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Null equals only null; otherwise the characters decide (ordinal).
        /// </summary>
        public static bool operator ==(OcaString lhs, OcaString rhs)
        {
            bool rvalue;

            if (null != (object)lhs)
            {
                // The casts to object keep these null checks from recursing into this operator;
                // "a" and "A" are unequal.
                rvalue = (null != (object)rhs) && string.Equals(lhs.Value, rhs.Value, StringComparison.Ordinal);
            }
            else
            {
                rvalue = null == (object)rhs;
            }

            return rvalue;
        }

        public static bool operator !=(OcaString lhs, OcaString rhs)
        {
            return !(lhs == rhs);
        }

        private unsafe void ReleaseNative()
        {
            if (m_ownsNative && null != m_native)
            {
                global::OcaNative.ManagedAdditionsNative.OcaString_Destroy(m_native);
            }

            // Cleared whether or not the string was destroyed, so a second call does nothing.
            m_native = null;
        }
    }
}
