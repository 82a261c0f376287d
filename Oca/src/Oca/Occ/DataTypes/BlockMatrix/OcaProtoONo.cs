/*
 * Gives an OcaUint32 its own value type, with explicit conversion from uint, implicit conversion
 * back, and a named Invalid value of 0. Parsing, formatting, ordering, equality and hashing all
 * delegate to the wrapped OcaUint32. OcaProtoMember wraps this type in the same way.
 * Bool-returning members are marked for one-byte marshalling.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.BlockMatrix
{
	using Sys = System;

	[Serializable]
	[DebuggerDisplay("{m_value.m_value}")]
	public struct OcaProtoONo : Sys::IFormattable, Sys::IComparable<OcaProtoONo>, Sys::IEquatable<OcaProtoONo>
	{
		private OcaUint32 m_value;

		public static OcaProtoONo Invalid
		{
			// Invalid is 0, so (OcaProtoONo)0u == Invalid holds, and any parsed or converted 0
			// also reads as Invalid.
			get { OcaProtoONo w; OcaUint32 q = (OcaUint32)0u; w.m_value = q; return w; }
		}

		#region Operators

		public static explicit operator OcaProtoONo(uint value)
		{
			var o = new OcaProtoONo(value);
			return o;
		}

		/// <summary>
		/// This conversion is implicit, so a value widens to uint without a cast. The reverse needs
		/// an explicit cast, such as (OcaProtoONo)5u.
		/// </summary>
		public static implicit operator uint(OcaProtoONo value)
		{
			var o = (uint)value.m_value;
			return o;
		}

		#endregion
		#region Parse methods

		public static OcaProtoONo Parse(string s, Sys::IFormatProvider formatProvider)
		{
			OcaProtoONo q;
			OcaUint32 t = OcaUint32.Parse(s, formatProvider);
			q.m_value = t;
			return q;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TryParse(string s, Sys::IFormatProvider formatProvider, out OcaProtoONo result)
		{
			OcaUint32 b;
			bool t;
			OcaUint32 g = (OcaUint32)0u;
			// The out argument replaces the initial 0. On failure, result holds what
			// OcaUint32.TryParse wrote, so test the returned flag before using it.
			t = OcaUint32.TryParse(s, formatProvider, out g);
			b = g;
			OcaProtoONo q;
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

		/// <summary>
		/// This ordering, and the four comparison operators below, follow the wrapped OcaUint32, so
		/// Invalid sorts wherever 0 does.
		/// </summary>
		public int CompareTo(OcaProtoONo other)
		{
			return m_value.CompareTo(other.m_value);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(OcaProtoONo other)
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
		public static bool operator ==(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value == rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value != rhs.m_value;
		}

		#endregion
		#region Comparison operators

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value < rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <=(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value <= rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value > rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >=(OcaProtoONo lhs, OcaProtoONo rhs)
		{
			return lhs.m_value >= rhs.m_value;
		}

		#endregion
		#region Construction

		/// <summary>
		/// The constructors are private, so instances come from the uint cast, Parse, TryParse,
		/// Invalid or default.
		/// </summary>
		private OcaProtoONo(OcaUint32 value)
		{
			m_value = value;
		}

		private OcaProtoONo(uint value) : this((OcaUint32)value)
		{

		}

		#endregion
	}
}
