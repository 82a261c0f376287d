/*
 * Wraps a native library identifier, built from a volume type and an object number, behind the
 * m_native pointer. A native call in the constructor creates it, op_Implicit hands it out, the
 * equality operators compare it natively, and the finalizer frees it via FreeNative. Serialization
 * stores LibVolType and ONo under "Type" and "ONo" and rebuilds through the public constructor.
 */
using Oca.Occ.DataTypes.Framework;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Security;
namespace Oca.Occ.DataTypes.Library
{
	[Serializable()]
	public sealed unsafe partial class OcaLibraryIdentifier : ISerializable
	{
		private global::OcaNative.OcaLibraryIdentifier* m_native;

		protected OcaLibraryIdentifier(SerializationInfo info, StreamingContext context) : this((OcaLibVolType)info.GetValue("Type", typeof(OcaLibVolType)), (OcaONo)info.GetValue("ONo", typeof(OcaONo)))
		{
		}

		public OcaLibraryIdentifier(OcaLibVolType type, OcaONo oNo)
		{
			// Set before the null check so the field is defined when the finalizer runs, even if
			// the constructor throws.
			m_native = null;
			if (null == (object)type)
			{
				throw new ArgumentNullException("type");
			}
			m_native = (global::OcaNative.OcaLibraryIdentifier*)global::OcaNative.NativeMethods.NewLibraryIdentifier(type.op_Implicit(), (uint)oNo);
			// Keeps type reachable until the native call that used its pointer has returned.
			GC.KeepAlive(type);
		}

		~OcaLibraryIdentifier()
		{
			FreeNative();
		}

		public override bool Equals(object obj)
		{
			OcaLibraryIdentifier other = obj as OcaLibraryIdentifier;
			if (null == (object)other)
			{
				return false;
			}
			return this == other;
		}

		public override int GetHashCode()
		{
			OcaONo oNo = ONo;
			return LibVolType.GetHashCode() ^ oNo.GetHashCode();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Type", (object)LibVolType);
			OcaONo oNo = ONo;
			info.AddValue("ONo", (object)oNo);
		}

		public global::OcaNative.OcaLibraryIdentifier* op_Implicit()
		{
			return m_native;
		}

		public static explicit operator OcaLibraryIdentifier(global::OcaNative.OcaLibraryIdentifier* value)
		{
			return new OcaLibraryIdentifier(value);
		}

		public static bool operator ==(OcaLibraryIdentifier lhs, OcaLibraryIdentifier rhs)
		{
			bool result = false;
			if (null != (object)lhs)
			{
				if (null != (object)rhs)
				{
					// With both non-null, the native objects decide equality; one null gives
					// false, and two nulls give true.
					result = global::OcaNative.NativeMethods.LibraryIdentifierEquals(lhs.m_native, rhs.m_native);
				}
			}
			else
			{
				result = null == (object)rhs;
			}
			// Keeps both operands alive so their finalizers cannot free the native objects before
			// the comparison ends.
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);
			return result;
		}

		public static bool operator !=(OcaLibraryIdentifier lhs, OcaLibraryIdentifier rhs)
		{
			return !(lhs == rhs);
		}
	}
}
