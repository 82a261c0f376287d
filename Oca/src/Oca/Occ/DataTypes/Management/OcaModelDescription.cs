using System;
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
	/// Class is a wrapper for the native OcaModelDescription
	/// </summary>
    [Serializable()]
    public sealed unsafe partial class OcaModelDescription : ISerializable
	{
        /// <summary>
        /// Native implementation
        /// </summary>
        private global::OcaNative.OcaModelDescription* m_native;

        /// <summary>
        /// Structure defining an OcaModelDescription instance for serialize or deserialize
        /// </summary>
        protected OcaModelDescription( SerializationInfo info, StreamingContext context )
        {
            // initialization
            m_native = null;

            // read params
            OcaString manufacturer = (OcaString) info.GetValue( "Manufacturer", typeof( OcaString ) );
            // The keys "Manufacturer", "Name" and "Version" must match those written by
            // GetObjectData.
            OcaString name = (OcaString) info.GetValue( "Name", typeof( OcaString ) );
            OcaString version = (OcaString) info.GetValue( "Version", typeof( OcaString ) );

            // create native object
            global::OcaNative.OcaModelDescription* __native__ = (global::OcaNative.OcaModelDescription*) global::OcaNative.Methods.@new( (uint) sizeof( global::OcaNative.OcaModelDescription ) );
            // A null allocation leaves m_native null instead of throwing.
            try
            {
                if( null == __native__ )
                {
                    m_native = null;
                }
                else
                {
                    m_native = global::OcaNative.Methods.ConstructModelDescription( __native__, manufacturer.op_Implicit(), name.op_Implicit(), version.op_Implicit() );
                }
            }
            catch
            {
                // This frees the raw block only when ConstructModelDescription throws, then
                // rethrows.
                global::OcaNative.Methods.delete( (void*) __native__ );
                throw;
            }

            // prevent garbage collection
            GC.KeepAlive( manufacturer );
            // The three strings stay reachable until the native constructor has read through their
            // native pointers.
            GC.KeepAlive( name );
            GC.KeepAlive( version );
        }

		/// <summary>
		/// Constructs a new OcaModelDescription in accordance to the parameters
		/// </summary>
		/// <param name="manufacturer">This device's manufacturer</param>
		/// <param name="name">This device's name</param>
		/// <param name="version">This device's version</param>
		public OcaModelDescription( OcaString manufacturer, OcaString name, OcaString version )
		{
            // initialization
            m_native = null;

            // validate params
            if( null == manufacturer )
            {
                // All three strings are required, and they are checked before allocation so a
                // rejected call allocates nothing.
                throw new ArgumentNullException( "manufacturer" );
            }
            if( null == name )
            {
                throw new ArgumentNullException( "name" );
            }
            if( null == version )
            {
                throw new ArgumentNullException( "version" );
            }

            // create native object
            global::OcaNative.OcaModelDescription* __native__ = (global::OcaNative.OcaModelDescription*) global::OcaNative.Methods.@new( (uint) sizeof( global::OcaNative.OcaModelDescription ) );
            try
            {
                if( null == __native__ )
                {
                    m_native = null;
                }
                else
                {
                    m_native = global::OcaNative.Methods.ConstructModelDescription( __native__, manufacturer.op_Implicit(), name.op_Implicit(), version.op_Implicit() );
                }
            }
            catch
            {
                global::OcaNative.Methods.delete( (void*) __native__ );
                throw;
            }

            // prevent garbage collection
            GC.KeepAlive( manufacturer );
            GC.KeepAlive( name );
            GC.KeepAlive( version );
		}

		/// <summary>
		/// This device's manufacturer
		/// </summary>
		public OcaString Manufacturer
		{
			get
			{
				// The address of the embedded Manufacturer field goes to the OcaString conversion.
				// KeepAlive then holds the wrapper until the read is done.
				OcaString __result__ = (OcaString) ( &( m_native->Manufacturer ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// This device's name
		/// </summary>
		public OcaString Name
		{
			get
			{
				OcaString __result__ = (OcaString) ( &( m_native->Name ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// This device's version
		/// </summary>
		public OcaString Version
		{
			get
			{
				OcaString __result__ = (OcaString) ( &( m_native->Version ) );

				// prevent garbage collection
                GC.KeepAlive( this );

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
			// Equals defers to ==, so two descriptions with equal native contents are equal even
			// as different wrappers.
			OcaModelDescription rhs = obj as OcaModelDescription;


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
			return Name.GetHashCode() ^ Version.GetHashCode() ^ Manufacturer.GetHashCode();
		}

		/// <summary>
		/// This method is used to serialize OcaModelDescription into information block
		/// </summary>
		/// <param name="info">The block to write into</param>
		/// <param name="context">The serialization context</param>
		public unsafe void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// write params into block
			info.AddValue( "Manufacturer", Manufacturer );
			// Write order does not matter, but the key names must match the serialization
			// constructor.
			info.AddValue( "Name", Name );
			info.AddValue( "Version", Version );
		}

		/// <summary>
		/// The native representation of OcaModelDescription
		/// </summary>
		/// <returns>Pointer to the native object</returns>
        public global::OcaNative.OcaModelDescription* op_Implicit()
        {
            // The pointer stays valid only while this wrapper is alive.
            return m_native;
        }

		/// <summary>
		/// Wraps a native OcaModelDescription
		/// </summary>
		/// <param name="value">Pointer to the native object</param>
		/// <returns>The managed wrapper</returns>
        public static explicit operator OcaModelDescription( global::OcaNative.OcaModelDescription* value )
        {
            return new OcaModelDescription( value );
        }

		/// <summary>
		/// Compares two native objects for equality
		/// </summary>
		/// <param name="lhs">The first object</param>
		/// <param name="rhs">The second object</param>
		/// <returns>true if native objects are equal, otherwise returns false</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public static bool operator ==( OcaModelDescription lhs, OcaModelDescription rhs )
		{
            // Two nulls compare equal, and one null against a non-null is unequal. Otherwise
            // ModelDescriptionEquals decides.
            bool __result__ = false;


            // if lhs not null
            if( null != (object) lhs )
            {
                // and rhs not null
                if( null != (object) rhs )
                {
                    // then compare natives objects for equality
                    __result__ = global::OcaNative.Methods.ModelDescriptionEquals( lhs.m_native, rhs.m_native );
                }
            }
            else
            {
                // lhs is null, return true if and only if rhs is null too
                __result__ = null == (object) rhs ? true : __result__;
            }

            // prevent garbage collection
            GC.KeepAlive( lhs );
            // Both operands are held until the native comparison returns.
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
        public static bool operator !=( OcaModelDescription lhs, OcaModelDescription rhs )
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
                // The native object is freed only when called from the finalizer, with disposed
                // false.
                _Destruct_();
            }
        }
	}
}
