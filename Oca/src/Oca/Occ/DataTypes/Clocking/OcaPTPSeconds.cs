using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
namespace Oca.Occ.DataTypes.Clocking
{

    [Serializable]
    public sealed unsafe partial class OcaPTPSeconds : ISerializable, IFormattable, IComparable<OcaPTPSeconds>, IEquatable<OcaPTPSeconds>
    {
        /// <summary>
        /// Native value allocated by the constructors as a 16-byte block. It is left null if
        /// allocation returned null, and every native call below passes it through unchecked.
        /// </summary>
        private unsafe global::OcaNative.OcaPTPSeconds* m_native;

        /// <summary>
        /// Constructs an instance over a serialized stream
        /// </summary>
        /// <param name="info">Information about a serialized instance.</param>
        /// <param name="context">A source for and destination of serialized streams </param>
        /// <remarks> Construct instance by delegating to the value-wrapped native constructor. </remarks>
        protected OcaPTPSeconds(SerializationInfo info, StreamingContext context)
        {
            m_native = default(global::OcaNative.OcaPTPSeconds*);
            global::OcaNative.OcaPTPSeconds* pOcaPTPSeconds = default(global::OcaNative.OcaPTPSeconds*);
            // The key "Seconds" and type OcaUint64 must match what GetObjectData writes.
            OcaUint64 native = (OcaUint64)info.GetValue("Seconds", typeof(OcaUint64));
            // This size must equal the size passed to Free below and in the public constructor.
            pOcaPTPSeconds = (global::OcaNative.OcaPTPSeconds*)global::OcaNative.MemoryManager.Allocate(16U);
            // The flag is set only after PTPSecondsConstruct returns. If that call throws, the
            // finally block frees the block; once the flag is set, the block belongs to m_native
            // and is not freed here.
            bool completed = false;
            try
            {
                if (pOcaPTPSeconds != null)
                {
                    global::OcaNative.OcaPTPSeconds* result;
                    result = global::OcaNative.NativeMethods.PTPSecondsConstruct(pOcaPTPSeconds, (ulong)native);
                    completed = true;
                    this.m_native = result;
                }
                else
                {
                    // If allocation returned null, the instance has no native value and no
                    // exception is raised.
                    this.m_native = null;
                    completed = true;
                }
            }
            finally
            {
                if (!completed)
                {
                    global::OcaNative.MemoryManager.Free(pOcaPTPSeconds, 16U);
                }
            }
        }


        /// <summary>
        /// Constructs an instance from an OcaUint64 value.
        /// </summary>
        /// <param name="seconds">The OcaUint64 value</param>
        /// <remarks> Construct instance by delegating to the value-wrapped native constructor. </remarks>
        public OcaPTPSeconds(OcaUint64 seconds)
        {
            m_native = default(global::OcaNative.OcaPTPSeconds*);
            global::OcaNative.OcaPTPSeconds* pOcaPTPSeconds = default(global::OcaNative.OcaPTPSeconds*);

            // 281474976710655 is 2^48 − 1, the largest 48-bit value. For example, 2^48
            // (281474976710656) throws before any memory is allocated.
            OcaUint64 MaxValue = (OcaUint64)281474976710655UL;
            if(seconds > MaxValue)
                throw(new ArgumentOutOfRangeException("seconds", string.Format(System.Globalization.CultureInfo.InvariantCulture, "The maximum value is {0}", MaxValue)));

            // The same allocate, construct and free-on-failure pattern as the deserialization
            // constructor.
            pOcaPTPSeconds = (global::OcaNative.OcaPTPSeconds*)global::OcaNative.MemoryManager.Allocate(16U);
            bool completed = false;
            try
            {
                if (pOcaPTPSeconds != null)
                {
                    global::OcaNative.OcaPTPSeconds* result;
                    result = global::OcaNative.NativeMethods.PTPSecondsConstruct(pOcaPTPSeconds, (ulong)seconds);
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
                    global::OcaNative.MemoryManager.Free(pOcaPTPSeconds, 16U);
                }
            }
        }

        /// <summary>
        /// Static parse method. Converts a string representation of a number to its OcaPTPSeconds equivalent.
        /// </summary>
        /// <param name="s">string representation of a number</param>
        /// <param name="formatProvider"> Culture-specific format provider</param>
        /// <remarks>Returns the OcaPTPSeconds generated by delegating parse to OcaUint64</remarks>
        public static OcaPTPSeconds Parse(string s, IFormatProvider formatProvider)
        {
            // Values above 2^48 − 1 throw ArgumentOutOfRangeException from the constructor. Text
            // that does not parse fails inside OcaUint64.Parse.
            return new OcaPTPSeconds(OcaUint64.Parse(s, formatProvider));
        }

        /// <summary>
        /// Static parse method. Converts a string representation of a number to its OcaPTPSeconds equivalent.
        /// </summary>
        /// <param name="s">string representation of a number</param>
        /// <param name="formatProvider"> Culture-specific format provider</param>
        /// <param name="result">if true the result contains the OcaPTPSeconds, otherwise the value is invalid.</param>
        /// <remarks>Tries to obtain OcaPTPSeconds by delegating to OcaUint64.TryParse()</remarks>
        [return: MarshalAs(UnmanagedType.U1)]

        public static bool TryParse(string s, IFormatProvider formatProvider, out OcaPTPSeconds result)
        {
            bool retval;
            OcaUint64 r = (OcaUint64)0UL;
            // The result is false with a null result both when the text does not parse and when it
            // parses above 2^48 − 1. TryParse never throws for range.
            retval = OcaUint64.TryParse(s, formatProvider, out r);

            if(retval)
            {
                // Checking the same 48-bit limit the constructor enforces keeps the constructor
                // from throwing here.
                OcaUint64 n = (OcaUint64)281474976710655UL;
                if(r <= n)
                {
                    result = new OcaPTPSeconds(r);
                    return retval;
                }
            }
                
            result = null;
            retval = false;
            return retval;
        }
	

        /// <summary>
        /// Increments the value by one
        /// </summary>
        public void Increment()
        {
            // Changes this instance in place. Equality and hashing are value-based, so mutating an
            // instance held as a hash key leaves it in the wrong bucket.
            global::OcaNative.NativeMethods.PTPSecondsIncrement(m_native);
        }

        /// <summary>
        /// Decrements the value by one
        /// </summary>
        public void Decrement()
        {
            global::OcaNative.NativeMethods.PTPSecondsDecrement(m_native);
        }

        /// <summary>
        /// Adds the given OcaUint64 value
        /// </summary>
        /// <param name="value">The value to add.</param>
        public void Add(OcaUint64 value)
        {               
            // Mutates in place, with the same caveat for hashed collections as Increment.
            global::OcaNative.NativeMethods.PTPSecondsAdd(m_native, (ulong)value);
        }

        /// <summary>
        /// Adds the value of type OcaPTPSeconds.
        /// </summary>
        /// <param name="value">The value of type OcaPTPSeconds to add.</param>
        public void Add(OcaPTPSeconds value)
        {
            // Null is rejected here because reading value.m_native would otherwise dereference it.
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            global::OcaNative.NativeMethods.PTPSecondsAdd(m_native, value.m_native);
        }


        /// <summary>
        /// Subtracts the given OcaUint64 value
        /// </summary>
        /// <param name="value">The value to subtract.</param>
        public void Subtract(OcaUint64 value)
        {
            global::OcaNative.NativeMethods.PTPSecondsSubtract(m_native, (ulong)value);
        }

        /// <summary>
        /// Subtracts the given OcaPTPSeconds value.
        /// </summary>
        /// <param name="value">The value of type OcaPTPSeconds to subtract.</param>
        public void Subtract(OcaPTPSeconds value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            global::OcaNative.NativeMethods.PTPSecondsSubtract(m_native, value.m_native);
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="formatProvider"> Culture-specific format provider</param>
        public string ToString(IFormatProvider formatProvider)
        {
            // Formatting goes through the plain 64-bit value, so format strings and providers
            // behave as they do for OcaUint64.
            OcaUint64 v = Seconds;
            return v.ToString(formatProvider);
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="formatProvider">Culture-specific format provider</param>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            OcaUint64 v = Seconds;
            return v.ToString(format, formatProvider);
        }	
	
        /// <summary>
        /// Compares to an object of type OcaPTPSeconds
        /// </summary>
        /// <param name="other">The other type of OcaPTPSeconds</param>
        public int CompareTo(Oca.Occ.DataTypes.Clocking.OcaPTPSeconds other)
        {
            // Ordering compares the read-back 64-bit values rather than calling the native
            // less-than.
            OcaUint64 r = other.Seconds;
            OcaUint64 l = Seconds;
            return l.CompareTo(r);
        }
        

        //System.Object overrides.

        /// <summary>
        /// The object equality comparison.
        /// </summary>
        /// <param name="obj">The other object of comparison.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool Equals(Object obj)
        {
            // A null obj or an object of another type becomes null here, which
            // Equals(OcaPTPSeconds) turns into false.
            OcaPTPSeconds other = obj as OcaPTPSeconds;
            return Equals(other);
        }

        /// <summary>
        /// The IEquatable&lt;OcaPTPSeconds&gt; implementation.
        /// </summary>
        /// <param name="other">The other OcaPTPSeconds.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(OcaPTPSeconds other)
        {
            bool retval = null == other ? false : true;
            if(retval)
            {
                // Delegates to operator ==, so equality is decided by native code.
                retval = this == other;
            }
	        return retval;
        }
	

        /// <summary>
        /// The object hash code calculation.
        /// </summary>
        public sealed override int GetHashCode()
        {
            // The hash comes from the same 64-bit value that formatting and ordering use, so equal
            // values hash equally.
            OcaUint64 v = Seconds;
            return v.GetHashCode();
        }	

        /// <summary>
        /// The ISerializable implementation.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            OcaUint64 v = Seconds;
            // Stored as a boxed OcaUint64 under "Seconds", which the deserialization constructor
            // reads back.
            info.AddValue("Seconds", (object)v);
        }

        //type conversion operators to native types.

        [System.Runtime.CompilerServices.SpecialName]
        public static implicit operator OcaUint64(OcaPTPSeconds value)
        {
            return (OcaUint64)global::OcaNative.NativeMethods.PTPSecondsGetValue(value.m_native);
        }

        /// <summary>
        /// Returns the raw pointer without copying. It stays valid only while this wrapper is
        /// reachable, so callers using it in native calls should keep the wrapper alive, as
        /// operator == does.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe implicit operator global::OcaNative.OcaPTPSeconds*(OcaPTPSeconds value)
        {
            return value.m_native;
        }

        public static explicit operator OcaPTPSeconds(global::OcaNative.OcaPTPSeconds* value)
        {
            return new OcaPTPSeconds(value);
        }

        //comparison operators.


        /// <summary>
        /// Equality comparison. lhs == rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Both null returns true. Native equality is delegated. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator == (OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {
            bool result = false;
            // The object casts make these plain reference checks; without them the overloaded ==
            // would call itself.
            if(null != (object)lhs)
            {
                if(null != (object)rhs)
                {
                    result = global::OcaNative.NativeMethods.PTPSecondsEquals(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                // Two nulls compare equal; exactly one null compares unequal.
                result = null == (object)rhs ? true : result;
            }
            // Keeps both wrappers reachable until the native comparison returns, so neither
            // finalizer can run while its pointer is in use.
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
        public static bool operator != (OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {
            // Two nulls give false; exactly one null gives true.
            return !(lhs == rhs);
        }

        /// <summary>
        /// Less than comparison. lhs &lt; rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Native less than is delegated. lhs must not be null. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator < (OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {
            // "null == lhs" goes through the overloaded ==, which returns true exactly when lhs is
            // null, so this still works as a null test.
            if(null == lhs)
            {
                throw new ArgumentNullException("lhs");
            }

            if (null == rhs)
            {
                throw new ArgumentNullException("rhs");
            }
     
            // Unlike ==, the ordering operators throw on a null operand rather than ranking null
            // first.
            return global::OcaNative.NativeMethods.PTPSecondsLess(lhs.m_native, rhs.m_native);
        }

        /// <summary>
        /// Less than or equal comparison. lhs &lt;= rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Native less than or equal is delegated. lhs must not be null. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator <=(OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {

            if (null == lhs)
            {
                throw new ArgumentNullException("lhs");
            }

            if (null == rhs)
            {
                throw new ArgumentNullException("rhs");
            }

            return global::OcaNative.NativeMethods.PTPSecondsLessOrEqual(lhs.m_native, rhs.m_native);
        }

        /// <summary>
        /// Greater than comparison. lhs &gt; rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Native greater than is delegated. lhs must not be null. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >(OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {

            if (null == lhs)
            {
                throw new ArgumentNullException("lhs");
            }

            if (null == rhs)
            {
                throw new ArgumentNullException("rhs");
            }

            return global::OcaNative.NativeMethods.PTPSecondsGreater(lhs.m_native, rhs.m_native);
        }


        /// <summary>
        /// Greater than or equal comparison. lhs &gt;= rhs
        /// </summary>
        /// <param name="lhs"> Left hand side value. </param>
        /// <param name="rhs"> Right hand side value. </param>
        /// <remarks> Native greater than or equal is delegated. lhs must not be null. </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator >=(OcaPTPSeconds lhs, OcaPTPSeconds rhs)
        {
            if (null == lhs)
            {
                throw new ArgumentNullException("lhs");
            }

            if (null == rhs)
            {
                throw new ArgumentNullException("rhs");
            }

            return global::OcaNative.NativeMethods.PTPSecondsGreaterOrEqual(lhs.m_native, rhs.m_native);

        }

        //increment-decrement operators.

        /// <summary>
        /// Prefix Increment by one.
        /// </summary>
        /// <param name="value">The value to increment.</param>
        public static OcaPTPSeconds operator ++(OcaPTPSeconds value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            global::OcaNative.OcaPTPSeconds* pNative =  global::OcaNative.NativeMethods.PTPSecondsDecrement(value.m_native);
            return new OcaPTPSeconds(pNative);            
        }

        /// <summary>
        /// Prefix Decrement by one.
        /// </summary>
        /// <param name="value">The value to decrement.</param>
        public static OcaPTPSeconds operator --(OcaPTPSeconds value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            global::OcaNative.OcaPTPSeconds* pNative = global::OcaNative.NativeMethods.PTPSecondsIncrement(value.m_native);
            return new OcaPTPSeconds(pNative);	
        }


        /// <summary>
        /// Finalizer delegation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        ~OcaPTPSeconds()
        {
            // Cleanup of the native value is left entirely to FinalizeNative.
            this.FinalizeNative();
        }

       
    }
}
