using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.DataTypes.Management
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

	/// <summary>
	/// Class is a wrapper for the native OcaModelGUID
	/// </summary>
    [Serializable()]
    [DebuggerDisplay( "{ToUint64().m_value}" )]
    public sealed unsafe partial class OcaModelGUID : ISerializable
	{
        /// <summary>
        /// Native implementation
        /// </summary>
        private global::OcaNative.OcaModelGUID* m_native;

        /// <summary>
        /// Structure defining an OcaModelGUID instance for serialize or deserialize
        /// </summary>
        protected OcaModelGUID( SerializationInfo info, StreamingContext context )
        {
            // initialization
            m_native = null;

            // read one by one all params
            OcaBlobFixedLen mfrCode = (OcaBlobFixedLen) info.GetValue( "MfrCode", typeof( OcaBlobFixedLen ) );
            // The keys "MfrCode" and "ModelCode" must match those written by GetObjectData.
            OcaBlobFixedLen modelCode = (OcaBlobFixedLen) info.GetValue( "ModelCode", typeof( OcaBlobFixedLen ) );

            // ctrate native object
            CreateNative( mfrCode, modelCode );
        }

		/// <summary>
		/// Construct OcaModelGUID by passing to the constructor the manufacturer and model codes
		/// </summary>
		/// <param name="mfrCode">The manufacturer code</param>
		/// <param name="modelCode">The model codes</param>
		public OcaModelGUID( OcaBlobFixedLen mfrCode, OcaBlobFixedLen modelCode )
		{
            // initialization
            m_native = null;

            // validate parameters
            if( null == mfrCode )
            {
                // Both codes are required, and they are checked before CreateNative so nothing
                // native is built for a rejected call.
                throw new ArgumentNullException( "mfrCode" );
            }
            if( null == modelCode )
            {
                throw new ArgumentNullException( "modelCode" );
            }

            // ctrate native object
            CreateNative( mfrCode, modelCode );
		}

		/// <summary>
		/// The manufacturer code
		/// </summary>
		public OcaBlobFixedLen MfrCode
		{
			get
			{
				// MfrCode and ModelCode go through different fixed-length converters, so the two
				// getters are not interchangeable.
				OcaBlobFixedLen __result__ = NativeBlobFixedLen3Converter.ConvertNativeToManaged( &( m_native->MfrCode ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// The model codes
		/// </summary>
		public OcaBlobFixedLen ModelCode
		{
			get
			{
				OcaBlobFixedLen __result__ = NativeBlobFixedLen4Converter.ConvertNativeToManaged( &( m_native->ModelCode ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// The manufacturer code as a 32-bit number
		/// </summary>
		public OcaUint32 MfrCodeAsUInt32
		{
			get
			{
				// The native helper works out the 32-bit value from the stored manufacturer code.
				OcaUint32 __result__ = (OcaUint32) global::OcaNative.Methods.ModelGuidMfrCodeAsUint32( m_native );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// The model code as a 32-bit number
		/// </summary>
		public OcaUint32 ModelCodeAsUInt32
		{
			get
			{
				OcaUint32 __result__ = (OcaUint32) global::OcaNative.Methods.ModelGuidModelCodeAsUint32( m_native );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object
		/// </summary>
		/// <param name="obj">The Object to compare with the current Object</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public override sealed bool Equals( object obj )
		{
            bool __result__ = false;
			// Equals defers to ==, which compares the native GUIDs by value through
			// ModelGuidEquals.
			OcaModelGUID rhs = obj as OcaModelGUID;


			// if argument not null
			if( null != rhs )
			{
				// then compare with current object
				__result__ = this == rhs;
			}

			// return
			return __result__;
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures such as a hash table
		/// </summary>
		/// <returns>A hash code for the current Object</returns>
        public override sealed int GetHashCode()
		{
			// return
			return MfrCode.GetHashCode() ^ ModelCode.GetHashCode();
		}

		/// <summary>
		/// This method is used to serialize OcaModelGUID into information block
		/// </summary>
		/// <param name="info">The block to write into</param>
		/// <param name="context">The serialization context</param>
		public unsafe void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// get params
			OcaBlobFixedLen mfrCode = MfrCode;
			// Both codes are read through the getters first and then stored under the same keys
			// the serialization constructor reads.
			OcaBlobFixedLen modelCode = ModelCode;

			// write params into block
			info.AddValue( "MfrCode", mfrCode );
			info.AddValue( "ModelCode", modelCode );
		}

		/// <summary>
		/// Returns the whole GUID as a 64-bit number
		/// </summary>
		/// <returns>The GUID as a 64-bit number</returns>
		public OcaUint64 ToUint64()
		{
			// This is also the value the debugger display shows, through its m_value.
			OcaUint64 __result__ = (OcaUint64) global::OcaNative.Methods.ModelGuidToUint64( m_native );

			// return
			return __result__;
		}

		/// <summary>
		/// The native representation of OcaModelGUID
		/// </summary>
		/// <returns>Pointer to the native object</returns>
        public global::OcaNative.OcaModelGUID* op_Implicit()
        {
            return m_native;
        }

		/// <summary>
		/// Wraps a native OcaModelGUID
		/// </summary>
		/// <param name="value">Pointer to the native object</param>
		/// <returns>The managed wrapper</returns>
        public static explicit operator OcaModelGUID( global::OcaNative.OcaModelGUID* value )
        {
            return new OcaModelGUID( value );
        }

		/// <summary>
		/// Compares two native objects for equality
		/// </summary>
		/// <param name="lhs">The first object</param>
		/// <param name="rhs">The second object</param>
		/// <returns>true if native objects are equal, otherwise returns false</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public static bool operator ==( OcaModelGUID lhs, OcaModelGUID rhs )
		{
            // Two nulls are equal and one null is unequal; otherwise the native comparison
            // decides.
            bool __result__ = false;


            // if lhs not null
            if( null != (object) lhs )
            {
                // and rhs not null
                if( null != (object) rhs )
                {
                    // then compare natives objects for equality
                    __result__ = global::OcaNative.Methods.ModelGuidEquals( lhs.m_native, rhs.m_native );
                }
            }
            else
            {
                // lhs is null, return true if and only if rhs is null too
                __result__ = null == (object) rhs ? true : __result__;
            }

            // prevent garbage collection
            GC.KeepAlive( lhs );
            GC.KeepAlive( rhs );

            // return
            return __result__;
		}

		/// <summary>
		/// Compares two native objects for not equality
		/// </summary>
		/// <param name="lhs">The first object</param>
		/// <param name="rhs">The second object</param>
		/// <returns>true if native objects are not same, otherwise returns false</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public static bool operator !=( OcaModelGUID lhs, OcaModelGUID rhs )
        {
            // return
            return false == ( lhs == rhs );
        }

        /// <summary>
        /// Executed when the object is destroyed
        /// </summary>
        /// <param name="disposed">false when called from the finalizer</param>
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposed )
        {
            // release native object when finalizing
            if( false == disposed )
            {
                // The native GUID is released only on the finalizer path.
                _Destruct_();
            }
        }
	}
}
