/*
 * Wraps a native SDP string, held through m_native, as a serializable managed value. Serialization
 * stores only the text as an OcaString under "Value". The deserialization constructor allocates a
 * raw native block, wraps the text into it, and frees the block itself if wrapping does not
 * finish. Length and Value read through the native object. Equality goes to a native check, while
 * hashing and ToString work from Value, and Dispose releases the native object on its
 * non-disposing path.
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

namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    [Serializable]
    public sealed partial class OcaSDPString : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Native string every property, comparison and release works on.
        /// </summary>
        unsafe private global::OcaNative.OcaSDPString* m_native;


        #region ConstructWrap
        /// <summary>
        /// Rebuilds the native string from the OcaString stored under "Value".
        /// </summary>
        [SecurityCritical]
        protected unsafe OcaSDPString(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			m_native = null;
			OcaString n = (OcaString)(info.GetValue("Value", typeof(OcaString)));
			// Allocates a raw native block of the same size that the cleanup in finally passes to
			// Native_Delete.
			global::OcaNative.OcaSDPString* native = (global::OcaNative.OcaSDPString *)global::OcaNative.NativeMethods.Native_New(64);
			
			try
			{
				if (native != null)
				{
					// Wrap builds the string inside the block; native is then set to null so the
					// finally step does not free a block that m_native now owns.
					m_native = global::OcaNative.NativeMethods.OcaSDPString_Wrap(native, n.op_Implicit());
					native = null;
				}
				else
				{
					m_native = null;
					native = null;
				}
			}
			finally
			{
				// native is still non-null only if Wrap threw, so only then is the unused block
				// deleted.
				if (native != null)
				{
					global::OcaNative.NativeMethods.Native_Delete(native, 64);
				}
			}
			// Keeps n alive until Wrap has finished using its native pointer.
			GC.KeepAlive(n);
		}
        #endregion


        #region Properties
        /// <summary>
        /// Reads the length from the native string on each call; KeepAlive holds this object until
        /// the read returns.
        /// </summary>
        public unsafe OcaUint16 Length
        {
            [SecuritySafeCritical]
            get
            {
                OcaUint16 value = (OcaUint16)global::OcaNative.NativeMethods.OcaSDPString_length_get(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        /// <summary>
        /// Builds a new OcaString from the native text on each call.
        /// </summary>
        public unsafe OcaString Value
        {
            [SecuritySafeCritical]
            get
            {
                OcaString value = (OcaString)global::OcaNative.NativeMethods.OcaSDPString_value_get(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }
        #endregion


        #region System.Object Members
        [SecuritySafeCritical]
        public sealed override bool Equals(Object obj)
        {
            bool isEqual = false;
            OcaSDPString other = obj as OcaSDPString;
            if (null != other)
            {
                isEqual = (this == other);
            }

            return isEqual;
        }

        /// <summary>
        /// Hashes the text, so the result depends only on Value.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Returns the plain string inside Value.
        /// </summary>
        public sealed override string ToString()
        {
            return Value.Value;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Only the text is stored; the serialization constructor rebuilds everything else from it.
        /// </summary>
        [SecurityCritical]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Value", Value);
        }
        #endregion


        #region Marshal Operators
        public unsafe global::OcaNative.OcaSDPString* op_Implicit()
        {
            return m_native;
        }

        public unsafe static explicit operator OcaSDPString(global::OcaNative.OcaSDPString* value)
        {
            return new OcaSDPString( value );
        }
        #endregion


        #region Equality Operators
        /// <summary>
        /// Two nulls are equal and null never equals a non-null; two non-null strings are compared
        /// natively, with KeepAlive holding both wrappers until the call returns.
        /// </summary>
        [SecuritySafeCritical]
        public static unsafe bool operator==( OcaSDPString lhs, OcaSDPString rhs )
        {
            bool result = false;
            if ((object)lhs != null)
            {
                if ((object)rhs != null)
                {
                    result = global::OcaNative.NativeMethods.OcaSDPString_Equality(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = (object)rhs == null;
            }
            GC.KeepAlive(lhs); GC.KeepAlive(rhs);
            
            return result;
        }

        [SecuritySafeCritical]
        public static bool operator!=( OcaSDPString lhs, OcaSDPString rhs )
        {
            return !( lhs==rhs );
        }
        #endregion


        #region Release / Dispose
        /// <summary>
        /// Releases the native string only when disposing is false.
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
                global::OcaNative.NativeMethods.OcaSDPString_Release(m_native);
            }
        }
        #endregion
    }
}
