/*
 * Wraps a pointer to a native OcaObjectSearchResult and gives it managed equality, hashing, binary
 * serialization and finalization. Equals forwards to operator ==, which compares the two native
 * objects rather than the managed references. GetObjectData writes five named property values for
 * the serializer. The finalizer calls Dispose(false), the only path in this file that releases the
 * native object.
 */
using Oca;
using System;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.BlockMatrix;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
	[Serializable()]
	public sealed partial class OcaObjectSearchResult : ISerializable
	{
		/// <summary>
		/// Native object behind this wrapper; op_Implicit hands it out and == passes it to the
		/// native comparison.
		/// </summary>
		private unsafe global::OcaNative.OcaObjectSearchResult* m_native;

		public override bool Equals(object obj)
		{
			
			var temp = obj as OcaObjectSearchResult;
			if (null != temp)
			{
				// Delegates to operator == so Equals and == agree; a null or differently typed
				// argument yields false.
				return (this == temp);
			}
			return default(bool);
		}

		public override int GetHashCode()
		{
			// Combines five property hashes with XOR, while equality is decided by the native
			// comparison.
			return (ClassIdentification.GetHashCode() ^ ContainerPath.GetHashCode() ^ Role.GetHashCode() ^ Label.GetHashCode() ^ ONo.GetHashCode());
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			var t = ONo;
			// These key names are what a reader of the serialized data must look up.
			info.AddValue("ONo", t, typeof(OcaONo));
			info.AddValue("ClassIdentification", ClassIdentification, typeof(OcaClassIdentification));
			info.AddValue("ContainerPath", ContainerPath, typeof(OcaNamePath));
			info.AddValue("Role", Role, typeof(OcaString));
			info.AddValue("Label", Label, typeof(OcaString));
		}

		public unsafe global::OcaNative.OcaObjectSearchResult* op_Implicit()
		{
			return m_native;
		}

		public unsafe static explicit operator OcaObjectSearchResult(global::OcaNative.OcaObjectSearchResult* value)
		{
			return new OcaObjectSearchResult(value);
		}

		public unsafe static bool operator ==(OcaObjectSearchResult lhs, OcaObjectSearchResult rhs)
		{
			bool result = false;
			if (!object.ReferenceEquals(lhs, null))
			{
				if (!object.ReferenceEquals(rhs, null))
				{
					// Both sides are non-null, so the native objects are compared by value, not by
					// reference.
					result = global::OcaNative.cppinline.operator_eq_eq(lhs.m_native, rhs.m_native);
				}
			}
			//both null are equal
			else
			{
				// lhs is null, so the result is true only when rhs is also null.
				result = object.ReferenceEquals(rhs, null);
			}

			// Keeps both wrappers, and so their finalizers that free the native objects, from
			// running before the native comparison has returned.
			GC.KeepAlive(lhs);
			GC.KeepAlive(rhs);

			return result;
		}

		public static bool operator !=(OcaObjectSearchResult lhs, OcaObjectSearchResult rhs)
		{
			return !(lhs == rhs);
		}

		~OcaObjectSearchResult()
		{
			Dispose(false);
		}

		protected void Dispose(bool disposing)
		{
			// Only the finalizer path (disposing false) releases native memory; Dispose(true) does
			// nothing here.
			if (!disposing)
			{
				native_Dispose();
			}
		}
	}
}
