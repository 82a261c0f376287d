/*
 * Wraps an OcaProtoONo, aliased here as Occ_ONo, as its own type. It converts explicitly from uint
 * and implicitly to uint, each routed through OcaProtoONo's conversions. Parsing, formatting,
 * equality and hashing delegate to the wrapped value. Unlike OcaProtoONo, it offers no ordering or
 * comparison operators.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Oca.Occ.DataTypes.BlockMatrix
{
	using Occ_ONo = OcaProtoONo;
	using Sys = System;

	[Serializable]
	[DebuggerDisplay("{m_value.m_value.m_value}")]
	public struct OcaProtoMember : Sys::IFormattable, Sys::IEquatable<OcaProtoMember>
	{
		private Occ_ONo m_value;

		public static OcaProtoMember Invalid
		{
			// OcaProtoONo.Invalid holds 0, so this value converts to uint 0 and equals
			// (OcaProtoMember)0u.
			get { OcaProtoMember w; Occ_ONo q = Occ_ONo.Invalid; w.m_value = q; return w; }
		}

		#region Operators

		public static explicit operator OcaProtoMember(uint value)
		{
			var o = new OcaProtoMember(value);
			return o;
		}

		public static implicit operator uint(OcaProtoMember value)
		{
			// Goes through OcaProtoONo's implicit uint conversion, which in turn unwraps its
			// OcaUint32.
			var o = (uint)value.m_value;
			return o;
		}

		#endregion
		#region Parse methods

		public static OcaProtoMember Parse(string s, Sys::IFormatProvider formatProvider)
		{
			OcaProtoMember q;
			Occ_ONo t = Occ_ONo.Parse(s, formatProvider);
			q.m_value = t;
			return q;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TryParse(string s, Sys::IFormatProvider formatProvider, out OcaProtoMember result)
		{
			Occ_ONo b;
			bool t;
			// Seeded with Invalid, but the out argument replaces it. On failure, result is
			// whatever OcaProtoONo.TryParse produced, which comes from OcaUint32.TryParse.
			Occ_ONo g = Occ_ONo.Invalid;
			t = Occ_ONo.TryParse(s, formatProvider, out g);
			b = g;
			OcaProtoMember q;
			q.m_value = b;
			result = q;
			return t;
		}

		#endregion
		#region Override methods

		public override string ToString()
		{
			return m_value.ToString();
        }

        public string ToString(Sys::IFormatProvider formatProvider)
		{
			return m_value.ToString(formatProvider);
        }

        public string ToString(string format, Sys::IFormatProvider formatProvider)
		{
			return m_value.ToString(format, formatProvider);
		}

		#endregion
		#region Interface methods

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(OcaProtoMember other)
		{
			return m_value.Equals(other.m_value);
		}

		#endregion
		#region Object methods

		public override int GetHashCode()
		{
			return m_value.GetHashCode();
		}
		#endregion
		#region Equality operators

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(OcaProtoMember lhs, OcaProtoMember rhs)
		{
			return lhs.m_value == rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(OcaProtoMember lhs, OcaProtoMember rhs)
		{
			return lhs.m_value != rhs.m_value;
		}

		#endregion
		#region Construction

		private OcaProtoMember(Occ_ONo value)
		{
			m_value = value;
		}

		/// <summary>
		/// Casts through OcaProtoONo's explicit conversion before storing, so both constructors end
		/// in the same field.
		/// </summary>
		private OcaProtoMember(uint value) : this((Occ_ONo)value)
		{

		}

		#endregion
	}
}
