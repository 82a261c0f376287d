/*
 * Managed wrapper for a native OcaOrganizationID built on the fixed-length blob base type. On
 * deserialization the base constructor restores the value first, then a native object is created
 * from it. Hashing and serialization are left to the base class, while equality compares the
 * native objects. The finalizer releases the native part through Dispose(false).
 */
using Oca;
using System;
using System.Runtime.Serialization;

using ns = Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Framework
{
	[Serializable()]
	public partial class OcaOrganizationID : OcaBlobFixedLen
	{
		private unsafe global::OcaNative.OcaOrganizationID* m_native;

		/// <summary>
		/// GetValue is called only after the base constructor has run, so the native object is
		/// built from the restored value.
		/// </summary>
		protected unsafe OcaOrganizationID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_native = default(global::OcaNative.OcaOrganizationID*);
			CreateNative(GetValue());
		}
		public override bool Equals(object obj)
		{

			var temp = obj as OcaOrganizationID;
			if (null != temp)
			{
				return (this == temp);
			}
			return default(bool);
		}

		public override int GetHashCode()
		{
			// Hash comes from the base value, while == compares native objects.
			return base.GetHashCode();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		public unsafe global::OcaNative.OcaOrganizationID* op_Implicit()
		{
			return m_native;
		}

		public unsafe static explicit operator OcaOrganizationID(global::OcaNative.OcaOrganizationID* value)
		{
			return new OcaOrganizationID(value);
		}

		public unsafe static bool operator ==(OcaOrganizationID lhs, OcaOrganizationID rhs)
		{
			bool result = false;
			if (!object.ReferenceEquals(lhs, null))
			{
				if (!object.ReferenceEquals(rhs, null))
				{
					// Both wrappers are non-null, so their native objects are compared.
					result = global::OcaNative.cppinline.operator_eq_eq(lhs.m_native, rhs.m_native);
				}
			}
			//both null are equal
			else
			{
				result = object.ReferenceEquals(rhs, null);
			}

			// Prevents either wrapper from being finalized while its native pointer is still in
			// use.
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return result;
		}

		public static bool operator !=(OcaOrganizationID lhs, OcaOrganizationID rhs)
		{
			return !(lhs == rhs);
		}

		~OcaOrganizationID()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Native memory is released only on the finalizer path.
			if (!disposing)
			{
				native_Dispose();
			}
		}

	}
}
