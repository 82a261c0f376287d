/*
 * Wraps an OcaUint16 as a separate matrix coordinate type. It converts explicitly from ushort and
 * implicitly to ushort, and delegates parsing, formatting, comparison, equality and hashing to the
 * wrapped value. Two named constants are provided, and both hold 0xFFFF. Bool results are marked
 * for one-byte marshalling across interop.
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
	public struct OcaMatrixCoordinate : Sys::IFormattable, Sys::IComparable<OcaMatrixCoordinate>, Sys::IEquatable<OcaMatrixCoordinate>
	{
		private OcaUint16 m_value;

		public static OcaMatrixCoordinate EntireMatrixRow
		{
			// 0xFFFF is 65535, the largest ushort. EntireMatrixColumn returns the same value, so
			// the two are equal under == and Equals and cannot be told apart.
			get { OcaMatrixCoordinate w; OcaUint16 q = (OcaUint16)(ushort)0xFFFF; w.m_value = q; return w; }
		}

		public static OcaMatrixCoordinate EntireMatrixColumn
		{
			get { OcaMatrixCoordinate w; OcaUint16 q = (OcaUint16)(ushort)0xFFFF; w.m_value = q; return w; }
		}

		#region Operators

		/// <summary>
		/// Conversion is explicit in and implicit out. A ushort becomes a coordinate only with a
		/// cast, while a coordinate widens silently wherever a ushort is expected.
		/// </summary>
		public static explicit operator OcaMatrixCoordinate(ushort value)
		{
			var o = new OcaMatrixCoordinate(value);
			return o;
		}

		public static implicit operator ushort(OcaMatrixCoordinate value)
		{
			var o = (ushort)value.m_value;
			return o;
		}

		#endregion
		#region Parse methods

		public static OcaMatrixCoordinate Parse(string s, Sys::IFormatProvider formatProvider)
		{
			OcaMatrixCoordinate q;
			// Any exception from OcaUint16.Parse propagates, and no value is produced.
			OcaUint16 t = OcaUint16.Parse(s, formatProvider);
			q.m_value = t;
			return q;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool TryParse(string s, Sys::IFormatProvider formatProvider, out OcaMatrixCoordinate result)
		{
			OcaUint16 b;
			bool t;
			OcaUint16 g = (OcaUint16)(ushort)0;
			// The 0 set on g is overwritten by the out argument. On failure, result holds whatever
			// OcaUint16.TryParse wrote, so callers should test the returned flag first.
			t = OcaUint16.TryParse(s, formatProvider, out g);
			b = g;
			OcaMatrixCoordinate q;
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
		/// Ordering follows OcaUint16.CompareTo. The &lt;, &lt;=, &gt; and &gt;= operators below
		/// use the wrapped value's own operators.
		/// </summary>
		public int CompareTo(OcaMatrixCoordinate other)
		{
			return m_value.CompareTo(other.m_value);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(OcaMatrixCoordinate other)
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
		public static bool operator ==(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value == rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value != rhs.m_value;
		}

		#endregion
		#region Comparison operators

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value < rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <=(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value <= rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value > rhs.m_value;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >=(OcaMatrixCoordinate lhs, OcaMatrixCoordinate rhs)
		{
			return lhs.m_value >= rhs.m_value;
		}

		#endregion
		#region Construction

		/// <summary>
		/// The constructors are private, so outside code gets values only through the ushort cast,
		/// Parse, TryParse, the named constants or default(OcaMatrixCoordinate).
		/// </summary>
		private OcaMatrixCoordinate(OcaUint16 value)
		{
			m_value = value;
		}

		private OcaMatrixCoordinate(ushort value) : this((OcaUint16)value)
		{

		}

		#endregion
	}
}
