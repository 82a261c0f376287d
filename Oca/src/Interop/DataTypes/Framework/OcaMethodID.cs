/*
 * Wraps a native OcaMethodID held through an unmanaged pointer and exposes its two 16-bit values,
 * which are read straight from native memory at byte offsets 4 and 6. Equality uses a native
 * comparison. Hashing and serialization use the two values, and serialization stores them under
 * the keys "DefLevel" and "MethodIndex". The serialization constructor reads those keys back to
 * build a fresh native object. Each read keeps the wrapper alive with GC.KeepAlive, so the native
 * memory cannot be released in the middle of a read.
 */
namespace Oca.Occ.DataTypes.Framework
{
	using System;
	using System.Runtime.Serialization;
	

	[global::System.Reflection.ObfuscationAttribute (ApplyToMembers=false, Exclude=true, Feature="renaming")]
	[Serializable()]
	public sealed partial class OcaMethodID : ISerializable
	{
		/// <summary>
		/// Native object owned by this wrapper; op_Implicit hands it out as a raw pointer and the
		/// == operator passes it to the native comparison.
		/// </summary>
		unsafe private global::OcaNative.OcaMethodID* m_native;

		protected unsafe OcaMethodID(SerializationInfo info, StreamingContext context)
		{
			m_native = (global::OcaNative.OcaMethodID*)0;
			OcaUint16 DefLevel_0;
			OcaUint16 MethodIndex_1;
			global::OcaNative.OcaMethodID* allocated;
			global::OcaNative.OcaMethodID* result;
			

			
			DefLevel_0 = (OcaUint16)info.GetValue("DefLevel", typeof(OcaUint16));

			MethodIndex_1 = (OcaUint16)info.GetValue("MethodIndex", typeof(OcaUint16));
			// Allocates 8 bytes, which covers the values read at offsets 4 through 7. The
			// constructed flag below makes the finally block delete this buffer if
			// OcaMethodID_Construct throws; otherwise the buffer becomes m_native.
			allocated = (global::OcaNative.OcaMethodID*)global::OcaNative.Module1.@new(8u);

			bool constructed = false;
			try
			{
				if (allocated != (global::OcaNative.OcaMethodID*)0)
				{
					result = global::OcaNative.Module1.OcaMethodID_Construct(allocated, (ushort)DefLevel_0,(ushort)MethodIndex_1);
					constructed = true;
				}
				else
				{
					result = (global::OcaNative.OcaMethodID*)0;
					constructed = true;
				}
			}
			finally
			{
				
				if (!constructed)
				{
					global::OcaNative.Module1.delete(allocated);
				}
			}

			m_native = result;
		}
		public unsafe OcaUint16 DefLevel
		{
			get
			{
				// Reinterprets the two bytes at offset 4 as a ushort; MethodIndex does the same at
				// offset 6.
				var result = (OcaUint16)((ushort) ((ushort*)( ((nint)m_native) + 4 ))[0]);
				// Keeps this wrapper reachable until the read has finished, so the finalizer path
				// cannot release m_native first.
				GC.KeepAlive(this);
				return result;
			}
		}
		public unsafe OcaUint16 MethodIndex
		{
			get
			{
				var result = (OcaUint16)((ushort) ((ushort*)( ((nint)m_native) + 6 ))[0]);
				GC.KeepAlive(this);
				return result;
			}
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		unsafe public global::OcaNative.OcaMethodID* op_Implicit()
		{
			return m_native;
		}
		public static unsafe explicit operator OcaMethodID(global::OcaNative.OcaMethodID* value)
		{
			return new OcaMethodID( value);
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public sealed override bool Equals(object obj)
		{
			bool result;
			
			OcaMethodID other = obj as OcaMethodID;
			
			// This uses the overloaded ==, which returns true when other is null, so result is
			// false both for null and for objects that are not an OcaMethodID.
			result = !((OcaMethodID)null == other) ? true : false;
			if (result)
			{
				
				result = this == other;
			}
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public static unsafe bool operator ==(OcaMethodID lhs, OcaMethodID rhs)
		{
			// Both null gives true, exactly one null gives false, and two instances are compared
			// by OcaMethodID_Equals on their native pointers.
			bool result = false;
			if
			(null != (object)lhs)
			{
				if
				(null != (object)rhs)
					result = global::OcaNative.Module1.OcaMethodID_Equals(lhs.m_native, rhs.m_native);
			}
			else
			{
				bool nullResult;
				if (null != (object)rhs)
					nullResult = result;
				else
					nullResult = true;
				
				result = nullResult;
			}
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return result;
		}
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		public static bool operator !=(OcaMethodID lhs, OcaMethodID rhs)
		{
			return (byte)(!(lhs == rhs) ? 1 : 0) != 0;
		}

		public sealed override int GetHashCode()
		{
			OcaUint16 DefLevel_0;
			OcaUint16 MethodIndex_1;
			DefLevel_0 = DefLevel;

			MethodIndex_1 = MethodIndex;

			// XOR is symmetric, so DefLevel 1 with MethodIndex 2 hashes the same as DefLevel 2
			// with MethodIndex 1.
			return ((OcaUint16)MethodIndex_1).GetHashCode()^((OcaUint16)DefLevel_0).GetHashCode();
			
		}


		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			OcaUint16 DefLevel_0;
			OcaUint16 MethodIndex_1;
			
			DefLevel_0 = DefLevel;
			// These key names must match the ones read by the serialization constructor.
			info.AddValue( "DefLevel", (object)DefLevel_0);
			
			MethodIndex_1 = MethodIndex;
			info.AddValue( "MethodIndex", (object)MethodIndex_1);
			
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]global::System.Boolean disposing)
		{
			// Native release happens only when disposing is false; a call with true does nothing
			// here.
			if (!disposing)
			{
				DisposeNative();
			}
		}
	}
}
