/*
 * Wraps a native OcaMediaStreamParameters built from an OcaBlob. The public and deserialization
 * constructors follow the same steps: allocate a 32-byte block, construct the native object in
 * place from the blob, and free the block if construction throws. Equality and op_Implicit read
 * the pointer through the virtual Native property, so a derived type can supply its own native
 * object. GetObjectData stores Value under the key "Value", which the deserialization constructor
 * reads back.
 */
using System;
using System.Runtime.Serialization;

using ns = Oca.Occ.DataTypes.Network.MediaStream;

namespace Oca.Occ.DataTypes.Network.MediaStream
{
	[Serializable()]
	public partial class OcaMediaStreamParameters : ISerializable
	{
		/// <summary>
		/// Null until a constructor builds the native object.
		/// </summary>
		private unsafe global::OcaNative.OcaMediaStreamParameters* m_native;

		protected unsafe OcaMediaStreamParameters(SerializationInfo info, StreamingContext context)
		{
			m_native = default(global::OcaNative.OcaMediaStreamParameters*);
			// Reads the blob stored under "Value" by GetObjectData; the cast throws if the stored
			// object is not an OcaBlob.
			var temp = (OcaBlob)info.GetValue("Value", typeof(OcaBlob));
			// Raw 32-byte block; the same size must be passed to delete on failure.
			var temp0 = (global::OcaNative.OcaMediaStreamParameters*)global::OcaNative.cppinline.enternew(32);
			try
			{
				// If the allocation returned null, m_native stays null instead of throwing.
				m_native = temp0 != null ? global::OcaNative.cpplib.OcaMediaStreamParameters_new_1(temp0, temp.op_Implicit()) : (global::OcaNative.OcaMediaStreamParameters*)(null);
			}
			catch (Exception)
			{
				// Frees the raw block only when the native constructor throws, then rethrows the
				// original exception.
				global::OcaNative.cppinline.delete(temp0, 32);
				throw;
			}
			// Keeps the blob alive until the native constructor has finished using its pointer.
			GC.KeepAlive(temp);
		}

		/// <summary>
		/// Leaves m_native null for derived types that provide their own Native.
		/// </summary>
		protected unsafe OcaMediaStreamParameters()
		{
			m_native = default(global::OcaNative.OcaMediaStreamParameters*);
		}

		public unsafe OcaMediaStreamParameters(OcaBlob value)
		{
			m_native = default(global::OcaNative.OcaMediaStreamParameters*);
			// The cast to object makes this a plain reference check that bypasses any overloaded
			// ==.
			if (null == (object)value)
			{
				throw new ArgumentNullException("value");
			}
			var temp = (global::OcaNative.OcaMediaStreamParameters*)global::OcaNative.cppinline.enternew(32);
			try
			{
				m_native = temp != null ? global::OcaNative.cpplib.OcaMediaStreamParameters_new_1(temp, value.op_Implicit()) : (global::OcaNative.OcaMediaStreamParameters*)(null);
			}
			catch (Exception)
			{
				global::OcaNative.cppinline.delete(temp, 32);
				throw;
			}
			GC.KeepAlive(value);
		}

		public override bool Equals(object obj)
		{

			var temp = obj as OcaMediaStreamParameters;
			if (null != temp)
			{
				return (this == temp);
			}
			return default(bool);
		}

		public override int GetHashCode()
		{
			// Hash comes from Value, while == compares the native objects.
			return Value.GetHashCode();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Value", Value, typeof(OcaBlob));
		}

		public unsafe global::OcaNative.OcaMediaStreamParameters* op_Implicit()
		{
			// Goes through Native, not m_native, so an override in a derived type applies.
			return Native;
		}

		public unsafe static explicit operator OcaMediaStreamParameters(global::OcaNative.OcaMediaStreamParameters* value)
		{
			return new OcaMediaStreamParameters(value);
		}

		public unsafe static bool operator ==(OcaMediaStreamParameters lhs, OcaMediaStreamParameters rhs)
		{
			bool result = false;
			if (!object.ReferenceEquals(lhs, null))
			{
				if (!object.ReferenceEquals(rhs, null))
				{
					// Both sides are non-null, so the native equality function compares the two
					// objects.
					result = global::OcaNative.cpplib.OcaMediaStreamParameters_operator_eq_eq_1(lhs.Native, rhs.Native);
				}
			}
			//both null are equal
			else
			{
				result = object.ReferenceEquals(rhs, null);
			}

			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return result;
		}

		public static bool operator !=(OcaMediaStreamParameters lhs, OcaMediaStreamParameters rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Virtual so derived types can redirect every native access made in this class.
		/// </summary>
		protected virtual unsafe global::OcaNative.OcaMediaStreamParameters* Native
		{
			get
			{
				return m_native;
			}
		}

		~OcaMediaStreamParameters()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the finalizer path releases native memory here.
			if (!disposing)
			{
				native_Dispose();
			}
		}
	}
}
