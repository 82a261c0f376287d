/*
 * Wraps a native impedance value, a magnitude and a phase, held through m_native, as a comparable,
 * serializable managed object. Serialization stores both parts under "Magnitude" and "Phase". The
 * deserialization constructor allocates a raw native block, wraps the two values into it, and
 * frees the block itself if wrapping does not finish. Equality and ordering come from native calls
 * with null handling in managed code, and Equals, CompareTo and the derived operators are built on
 * ==, < and >.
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

namespace Oca.Occ.DataTypes.Worker
{
    [Serializable]
    public sealed partial class OcaImpedance : System.Runtime.Serialization.ISerializable, System.IComparable<OcaImpedance>
    {
        /// <summary>
        /// Native value that every property, comparison and release works on.
        /// </summary>
        unsafe private global::OcaNative.OcaImpedance* m_native;


        #region ConstructWrap
        /// <summary>
        /// Reads back the two parts GetObjectData stores, then builds the native value from them.
        /// </summary>
        [SecurityCritical]
        protected unsafe OcaImpedance(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			m_native = null;
			OcaFloat32 magnitude = (OcaFloat32)(info.GetValue("Magnitude", typeof(OcaFloat32)));
			OcaFloat32 phase = (OcaFloat32)(info.GetValue("Phase", typeof(OcaFloat32)));
			// Allocates a raw native block of the same size that the cleanup in finally passes to
			// Native_Delete.
			global::OcaNative.OcaImpedance* native = (global::OcaNative.OcaImpedance *)global::OcaNative.NativeMethods.Native_New(16);
			
			try
			{
				if (native != null)
				{
					// Once Wrap has filled the block, native is set to null so the finally step
					// will not free memory that m_native now owns.
					m_native = global::OcaNative.NativeMethods.OcaImpedance_Wrap(native, magnitude, phase);
					native = null;
				}
				else
				{
					// If allocation returned null, the object is left with a null m_native and no
					// exception is raised here.
					m_native = null;
					native = null;
				}
			}
			finally
			{
				// native is still non-null only if Wrap threw; in that case the unused block is
				// freed.
				if (native != null)
				{
					global::OcaNative.NativeMethods.Native_Delete(native, 16);
				}
			}
		}
        #endregion


        #region IComparable<OcaImpedance> Members
        /// <summary>
        /// Returns 0 for an equal value or a null other, -1 when this &lt; other, and 1 otherwise.
        /// For example, with other null, Equals is false and the null check fails, so the result is
        /// 0.
        /// </summary>
        public int CompareTo(OcaImpedance other)
        {
            int result = 0;
            // Equality is checked first, so the native less-than runs only for distinct, non-null
            // values.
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
        /// Non-impedance objects and null compare unequal; otherwise the result comes from the
        /// native equality behind ==.
        /// </summary>
        [SecuritySafeCritical]
        public sealed override bool Equals(Object obj)
        {
            bool isEqual = false;
            OcaImpedance other = obj as OcaImpedance;
            if (null != other)
            {
                isEqual = (this == other);
            }

            return isEqual;
        }

        public sealed override int GetHashCode()
        {
            OcaFloat32 magnitude = Magnitude;
            OcaFloat32 phase = Phase;
            // XORs the two part hashes. For example, a magnitude and phase that both hash to 5
            // give 5 ^ 5 = 0, and swapping the two parts gives the same hash.
            return magnitude.GetHashCode() ^ phase.GetHashCode();
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Writes both parts under the keys the serialization constructor reads.
        /// </summary>
        [SecurityCritical]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            OcaFloat32 magnitude = Magnitude;
            info.AddValue("Magnitude", magnitude);
            OcaFloat32 phase = Phase;
            info.AddValue("Phase", phase);
        }
        #endregion


        #region Marshal Operators
        /// <summary>
        /// Exposes the raw native pointer for passing to native calls.
        /// </summary>
        public unsafe global::OcaNative.OcaImpedance* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps a native pointer in a new managed object.
        /// </summary>
        public unsafe static explicit operator OcaImpedance(global::OcaNative.OcaImpedance* value)
        {
            return new OcaImpedance( value );
        }
        #endregion


        #region Equality Operators
        /// <summary>
        /// Two nulls are equal and null never equals a non-null; two non-null values go to the
        /// native equality call.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator==( OcaImpedance lhs, OcaImpedance rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaImpedance_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = (object)rhs == null;
            }
            // Keeps both wrappers reachable until the native call returns, so their pointers stay
            // valid during it.
            GC.KeepAlive(lhs); GC.KeepAlive(rhs);
            
            return result;
        }

        [SecuritySafeCritical]
        public static bool operator!=( OcaImpedance lhs, OcaImpedance rhs )
        {
            return !( lhs==rhs );
        }
        #endregion


        #region Relational Operators
        /// <summary>
        /// Non-null operands use the native less-than call; a null lhs is less than any non-null
        /// rhs.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator<( OcaImpedance lhs, OcaImpedance rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaImpedance_LessThan(lhs.m_native, rhs.m_native);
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
        public static bool operator<=( OcaImpedance lhs, OcaImpedance rhs )
        {
            return !( lhs>rhs );
        }

        /// <summary>
        /// Non-null operands use the native greater-than call; when lhs is null the result is true
        /// only if rhs is also null.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator>( OcaImpedance lhs, OcaImpedance rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaImpedance_GreaterThan(lhs.m_native, rhs.m_native);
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
        public static bool operator>=( OcaImpedance lhs, OcaImpedance rhs )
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
                global::OcaNative.NativeMethods.OcaImpedance_Release(m_native);
            }
        }
        #endregion
    }
}
