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
	/// Сlass is a wrapper for the native OcaManagerDescriptor
	/// </summary>
    [Serializable()]
    public sealed unsafe partial class OcaManagerDescriptor : ISerializable
	{
        /// <summary>
        /// Native implementation
        /// </summary>
        private global::OcaNative.OcaManagerDescriptor* m_native;

        /// <summary>
        /// Structure defining an OcaManagerDescriptor instance for serialize or deserialize
        /// </summary>
        protected OcaManagerDescriptor( SerializationInfo info, StreamingContext context )
        {
            // initialization
            m_native = null;

            // read params
            OcaONo objectNumber = (OcaONo) info.GetValue( "ONo", typeof( OcaONo ) );
            // The keys read here ("ONo", "Name", "ClassID", "ClassVersion") must match the ones
            // GetObjectData writes, or a serialized descriptor cannot be read back.
            OcaString name = (OcaString) info.GetValue( "Name", typeof( OcaString ) );
            OcaClassID classID = (OcaClassID) info.GetValue( "ClassID", typeof( OcaClassID ) );
            OcaClassVersionNumber classVersion = (OcaClassVersionNumber) info.GetValue( "ClassVersion", typeof( OcaClassVersionNumber ) );

            // create native object
            global::OcaNative.OcaManagerDescriptor* __native__ = (global::OcaNative.OcaManagerDescriptor*) global::OcaNative.Methods.@new( (uint) sizeof( global::OcaNative.OcaManagerDescriptor ) );
            // If the native allocation returns null, m_native stays null and no exception is
            // raised, so the wrapper has no native object behind it.
            try
            {
                if( null == __native__ )
                {
                    m_native = null;
                }
                else
                {
                    m_native = global::OcaNative.Methods.ConstructManagerDescriptor( __native__, (uint) objectNumber, name.op_Implicit(), classID.op_Implicit(), (ushort) classVersion );
                }
            }
            catch
            {
                // The raw block is freed only when the native constructor throws, so a failed
                // construction does not leak it; the exception is then rethrown unchanged.
                global::OcaNative.Methods.delete( (void*) __native__ );
                throw;
            }

            // prevent garbage collection
            GC.KeepAlive( name );
            // name and classID are kept reachable until the native constructor has finished
            // reading through the pointers their op_Implicit returned.
            GC.KeepAlive( classID );
        }

		/// <summary>
		/// Constructs new OcaManagerDescriptor in accordance to the parameters
		/// </summary>
		/// <param name="objectNumber">This manager's ONo</param>
		/// <param name="name">This manager's name</param>
		/// <param name="classID">This manager's Class ID</param>
		/// <param name="classVersion">This manager's Class Version</param>
		public OcaManagerDescriptor( OcaONo objectNumber, OcaString name, OcaClassID classID, OcaClassVersionNumber classVersion )
		{
            // initialization
            m_native = null;

            // validate params
            if( null == name )
            {
                // Arguments are checked before anything is allocated, so a null argument never
                // leaves a native block behind.
                throw new ArgumentNullException( "name" );
            }
            if( null == classID )
            {
                throw new ArgumentNullException( "classID" );
            }

            // create native object
            global::OcaNative.OcaManagerDescriptor* __native__ = (global::OcaNative.OcaManagerDescriptor*) global::OcaNative.Methods.@new( (uint) sizeof( global::OcaNative.OcaManagerDescriptor ) );
            try
            {
                if( null == __native__ )
                {
                    m_native = null;
                }
                else
                {
                    // The ONo is passed as a uint and the class version as a ushort, because the
                    // native constructor takes plain integers.
                    m_native = global::OcaNative.Methods.ConstructManagerDescriptor( __native__, (uint) objectNumber, name.op_Implicit(), classID.op_Implicit(), (ushort) classVersion );
                }
            }
            catch
            {
                global::OcaNative.Methods.delete( (void*) __native__ );
                throw;
            }

            // prevent garbage collection
            GC.KeepAlive( name );
            GC.KeepAlive( classID );
		}

		/// <summary>
		/// This manager's ONo
		/// </summary>
		public OcaONo ObjectNumber
		{
			get
			{
				// GC.KeepAlive(this) after the read keeps the wrapper, and so its native object,
				// from being finalized while m_native is dereferenced.
				OcaONo __result__ = (OcaONo) m_native->ObjectNumber;

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// This manager's name
		/// </summary>
		public OcaString Name
		{
			get
			{
				// This passes the address of the Name field inside the native object to the
				// OcaString conversion.
				OcaString __result__ = (OcaString) ( &( m_native->Name ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// This manager's Class ID
		/// </summary>
		public OcaClassID ClassID
		{
			get
			{
				OcaClassID __result__ = (OcaClassID) ( &( m_native->ClassID ) );

				// prevent garbage collection
                GC.KeepAlive( this );

				// return
				return __result__;
			}
		}

		/// <summary>
		/// This manager's Class Version
		/// </summary>
		public OcaClassVersionNumber ClassVersion
		{
			get
			{
				OcaClassVersionNumber __result__ = (OcaClassVersionNumber) m_native->ClassVersion;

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
			// Equality is by value: Equals defers to ==, which compares the native objects through
			// ManagerDescriptorEquals. Any non-descriptor gives false.
			OcaManagerDescriptor rhs = obj as OcaManagerDescriptor;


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
			return ObjectNumber.GetHashCode() ^ ClassVersion.GetHashCode() ^ Name.GetHashCode() ^ ClassID.GetHashCode();
		}

		/// <summary>
		/// This method is used to serialize OcaManagerDescriptor into information block
		/// </summary>
		/// <param name="info">The block to write into</param>
		/// <param name="context">The serialization context</param>
		public unsafe void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// get params
			OcaONo objectNumber = ObjectNumber;
			// GetObjectData and the serialization constructor must use the same four keys.
			OcaClassVersionNumber classVersion = ClassVersion;

			// write params into block
			info.AddValue( "ONo", objectNumber );
			info.AddValue( "Name", Name );
			info.AddValue( "ClassID", ClassID );
			info.AddValue( "ClassVersion", classVersion );
		}

		/// <summary>
		/// The native representation of OcaManagerDescriptor
		/// </summary>
		/// <returns>Pointer to the native object</returns>
        public global::OcaNative.OcaManagerDescriptor* op_Implicit()
        {
            // The pointer belongs to this wrapper, so callers must keep the wrapper reachable for
            // as long as they use the pointer.
            return m_native;
        }

		/// <summary>
		/// Wraps a native OcaManagerDescriptor
		/// </summary>
		/// <param name="value">Pointer to the native object</param>
		/// <returns>The managed wrapper</returns>
        public static explicit operator OcaManagerDescriptor( global::OcaNative.OcaManagerDescriptor* value )
        {
            return new OcaManagerDescriptor( value );
        }

		/// <summary>
		/// Compares two native objects for equality
		/// </summary>
		/// <param name="lhs">The first object</param>
		/// <param name="rhs">The second object</param>
		/// <returns>true if native objects are equal, otherwise returns false</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public static bool operator ==( OcaManagerDescriptor lhs, OcaManagerDescriptor rhs )
		{
            // If both sides are null the result is true, and if exactly one is null it is false.
            // Only when both are set is the native comparison run.
            bool __result__ = false;


            // if lhs not null
            if( null != (object) lhs )
            {
                // and rhs not null
                if( null != (object) rhs )
                {
                    // then compare natives objects for equality
                    __result__ = global::OcaNative.Methods.ManagerDescriptorEquals( lhs.m_native, rhs.m_native );
                }
            }
            else
            {
                // lhs is null, return true if and only if rhs is null too
                __result__ = null == (object) rhs ? true : __result__;
            }

            // prevent garbage collection
            GC.KeepAlive( lhs );
            // Both operands stay reachable until the native comparison has returned.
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
        public static bool operator !=( OcaManagerDescriptor lhs, OcaManagerDescriptor rhs )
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
                // The native object is released only on the finalizer path, where disposed is
                // false. With true this method does nothing.
                _Destruct_();
            }
        }
	}
}
