/*
 * Wraps a native position-and-rotation value, held through m_native, as a comparable, serializable
 * managed object. It is built from a float array, either directly or from the "Values" array
 * written by GetObjectData, and CreateNative turns that array into the native object. Equality and
 * ordering are decided by native calls; the managed code only handles nulls and keeps both
 * operands alive across each call. Equals, CompareTo and the derived operators are all built on
 * ==, < and >, and Dispose releases the native object on its non-disposing path.
 */
using System;
using System.Security;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;

namespace Oca.Occ.DataTypes.Agent
{
    [Serializable]
    public sealed partial class OcaPositionAndRotation : System.Runtime.Serialization.ISerializable, System.IComparable<OcaPositionAndRotation>
    {
        /// <summary>
        /// Native value that every comparison and release works on.
        /// </summary>
        unsafe private global::OcaNative.OcaPositionAndRotation* m_native;


        #region ConstructWrap
        /// <summary>
        /// Reads back the float array that GetObjectData stored under "Values" and rebuilds the
        /// native value from it.
        /// </summary>
        [SecurityCritical]
        protected unsafe OcaPositionAndRotation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			m_native = null;
            OcaFloat32[] values = (OcaFloat32[])info.GetValue("Values", typeof(OcaFloat32[]));
            CreateNative(values);
		}
        #endregion
        #region ConstructNative
        /// <summary>
        /// m_native is cleared before CreateNative runs, so it starts null rather than holding an
        /// earlier value.
        /// </summary>
        [SecurityCritical]
        public unsafe OcaPositionAndRotation(params OcaFloat32[] values)
        {
			m_native = null;
			CreateNative(values);
		}

        /// <summary>
        /// Takes plain floats and hands them straight to CreateNative.
        /// </summary>
        [SecurityCritical]
        public unsafe OcaPositionAndRotation(params float[] values)
        {
			m_native = null;
			CreateNative(values);
		}

        #endregion


        #region IComparable<OcaPositionAndRotation> Members
        /// <summary>
        /// Returns 0 for an equal value or a null other, -1 when this &lt; other, and 1 otherwise.
        /// For example, if other is null, Equals is false but the null check fails, so the result
        /// stays 0.
        /// </summary>
        public int CompareTo(OcaPositionAndRotation other)
        {
            int result = 0;
            // Equality is checked first, so the native less-than is consulted only for distinct,
            // non-null values.
            if( !Equals(other) && (null != other) )
            {
                int gt = -1;
                if (!(this < other))
                {
                    gt = -gt;
                }

                result = gt;
            }

            return result;
        }
        #endregion


        #region System.Object Members
        /// <summary>
        /// Any object that is not an OcaPositionAndRotation, including null, is unequal; otherwise
        /// the result comes from the native equality check behind ==.
        /// </summary>
        [SecuritySafeCritical]
        public sealed override bool Equals(Object obj)
        {
            bool isEqual = false;
            OcaPositionAndRotation other = obj as OcaPositionAndRotation;
            if (null != other)
            {
                isEqual = (this == other);
            }

            return isEqual;
        }

        /// <summary>
        /// Combines the hash of each value in order with the usual 17/31 scheme. For example,
        /// element hashes 1 and 2 give 17*31+1 = 528, then 528*31+2 = 16370; a null element adds 0.
        /// </summary>
        public sealed override int GetHashCode()
        {
            int hash = 17;
            foreach (var value in GetValues())
            {
                // unchecked lets the multiply wrap around instead of throwing on overflow.
                hash = unchecked(hash * 31 + ((object)value == null ? 0 : value.GetHashCode()));
            }
            return hash;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Stores the whole value array under "Values", the one key the serialization constructor
        /// reads.
        /// </summary>
        [SecurityCritical]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Values", GetValues());
        }
        #endregion


        #region Marshal Operators
        /// <summary>
        /// Exposes the raw native pointer for passing to native calls.
        /// </summary>
        public unsafe global::OcaNative.OcaPositionAndRotation* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps a native pointer in a new managed object.
        /// </summary>
        public unsafe static explicit operator OcaPositionAndRotation(global::OcaNative.OcaPositionAndRotation* value)
        {
            return new OcaPositionAndRotation( value );
        }
        #endregion


        #region Equality Operators
        /// <summary>
        /// Two nulls are equal and null never equals a non-null; two non-null values are compared
        /// by the native equality call.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator==( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaPositionAndRotation_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = (object)rhs == null;
            }
            // Keeps both wrappers reachable until the native call has returned, so their pointers
            // stay valid during it.
            GC.KeepAlive(lhs); GC.KeepAlive(rhs);
            
            return result;
        }

        [SecuritySafeCritical]
        public static bool operator!=( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            return !( lhs==rhs );
        }
        #endregion


        #region Relational Operators
        /// <summary>
        /// Non-null operands are ordered by the native less-than call; a null lhs counts as less
        /// than any non-null rhs.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator<( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaPositionAndRotation_LessThan(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                // null < null is false, and null < x is true for a non-null x.
                result = (object)rhs != null;
            }
            GC.KeepAlive(lhs); GC.KeepAlive(rhs);
            
            return result;
        }

        /// <summary>
        /// Defined as the negation of &gt;, so it follows whatever &gt; returns for the same
        /// operands, nulls included.
        /// </summary>
        [SecuritySafeCritical]
        public static bool operator<=( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            return !( lhs>rhs );
        }

        /// <summary>
        /// Non-null operands are ordered by the native greater-than call; when lhs is null the
        /// result is true only if rhs is also null.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator>( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaPositionAndRotation_GreaterThan(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = (object)rhs == null;
            }
            GC.KeepAlive(lhs); GC.KeepAlive(rhs);
            
            return result;
        }

        /// <summary>
        /// Defined as the negation of &lt;.
        /// </summary>
        [SecuritySafeCritical]
        public static bool operator>=( OcaPositionAndRotation lhs, OcaPositionAndRotation rhs )
        {
            return !( lhs < rhs );
        }
        #endregion


        #region Release / Dispose
        /// <summary>
        /// The native value is released only on the disposing == false path.
        /// </summary>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        protected unsafe void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // No managed resources to release
            }
            else
            {
                global::OcaNative.NativeMethods.OcaPositionAndRotation_Release(m_native);
            }
        }
        #endregion
    }
}
