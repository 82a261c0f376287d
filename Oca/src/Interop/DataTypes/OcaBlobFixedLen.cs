using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Oca.Occ.DataTypes.Framework;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Managers.Events;

namespace Oca.Occ.DataTypes
{
	/// <summary>
    /// Stores a fixed length blob
    /// </summary>
    [Serializable()]
    public class OcaBlobFixedLen : ISerializable
    {
        /// <summary>
        /// Kept equal to m_value's element count by every constructor.
        /// </summary>
        private OcaUint16 m_length;
        private OcaUint8[] m_value;

        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization. </param>
        protected OcaBlobFixedLen(SerializationInfo info, StreamingContext context)
        {
            // GetValue throws SerializationException if "Value" is absent. A null entry fails at
            // the Length read below.
            object value;
            value = info.GetValue("Value", typeof(OcaUint8[]));
            m_value = (OcaUint8[])value;
            // The length is taken from the array itself, not stored separately. The unchecked cast
            // truncates past 65535, for example 70000 elements gives a length of 4464.
            m_length = (ushort)((Array)value).Length;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The source <see cref="OcaBlobFixedLen"/> to copy from</param>
        public OcaBlobFixedLen(OcaBlobFixedLen source)
        {
            // This is a deep copy, so later changes to either instance's array do not affect the
            // other. A null source throws NullReferenceException.
            m_length = source.m_length;
            m_value = new OcaUint8[source.m_length];
            Array.Copy(source.m_value, m_value, m_length);
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="length">Length of <paramref name="value"/></param>
        /// <param name="value">A byte array containing the value</param>
        /// <remarks><paramref name="length"/> must match the length of the byte array</remarks>
        public OcaBlobFixedLen(OcaUint16 length, OcaUint8[] value)
        {
            // The array is allocated before the checks, so a failing call has already allocated
            // it.
            m_length = length;
            m_value = new OcaUint8[length];

            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
            // The length must match exactly. For example, length 4 with a 3-element array throws
            // "Length should be 4".
            if (value.Length != length)
            {
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.InvariantCulture, "Length should be {0}", length));
            }

            // The caller's array is copied, so later changes to it do not reach this blob.
            Array.Copy(value, m_value, length);
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="length">Length of <paramref name="value"/></param>
        /// <param name="value">A byte array containing the value</param>
        /// <remarks><paramref name="length"/> must match the length of the byte array</remarks>
        public OcaBlobFixedLen(OcaUint16 length, byte[] value)
        {
            m_length = length;
            m_value = null;

            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
            if (value.Length != length)
            {
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.InvariantCulture, "Length should be {0}", length));
            }


            // ConvertAll builds a new array, so the caller's byte array is not shared.
            m_value = Array.ConvertAll(value, ByteToOcaUint8);
        }


        /// <summary>
        /// Returns the length of this Blob
        /// </summary>
        /// <value>The length</value>
        public OcaUint16 Length
        {
            get
            {
                return m_length;
            }
        }

        /// <summary>
        /// Returns the byte array that contains this Blob
        /// </summary>
        /// <returns>The value</returns>
        /// <remarks>Returns a copy of the original array</remarks>
        public OcaUint8[] GetValue()
        {
            // Returns a fresh copy on every call, so callers cannot change the stored bytes
            // through the result.
            OcaUint8[] result = new OcaUint8[m_length];
            Array.Copy(m_value, result, m_length);
            return result;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns><c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals", Justification = "False Positive, we do override the OCA operator")]
        public override bool Equals(object obj)
        {
            OcaBlobFixedLen value = obj as OcaBlobFixedLen;
            // Null and objects of any other type compare unequal.
            bool result = (null != (object)value);
            if (result)
            {
                // Equality is delegated to operator == so that both paths share one definition.
                result = (this == value);
            }
            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            // The hash mixes the length with only the first 10 bytes, so blobs differing only
            // after byte 10 share a hash. It stays consistent with equality, which compares length
            // and all bytes.
            int result = ((OcaUint16)(m_length)).GetHashCode();
            OcaUint8[] value = GetValue();
            for (ushort index = 0; index < Math.Min(10, (int)m_length); index++)
            {
                // XOR ignores position, so with the same length, [1,2] and [2,1] produce the same
                // hash.
                result = result ^ value[index].GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// Returns a friendly string for this Blob
        /// </summary>
        /// <returns>The string</returns>
        public override string ToString()
        {
            // Only the size is shown. The contents never appear in the string.
            return string.Format(CultureInfo.InvariantCulture, "size: {0}", m_length);
        }

        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization. </param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the bytes are stored. The length is rebuilt from the array's length on
            // deserialization.
            info.AddValue("Value", GetValue());
        }

        /// <summary>
        /// Determines whether the specified <see cref="OcaBlobFixedLen"/> are equal
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(OcaBlobFixedLen lhs, OcaBlobFixedLen rhs)
        {
            bool result = false;
            // The object casts force reference null checks, so this operator does not call itself
            // recursively.
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    // The lengths are compared first, then the copied arrays element by element
                    // with the structural comparer.
                    result = (bool)((lhs.m_length == rhs.m_length) && (((IStructuralEquatable)lhs.GetValue()).Equals(rhs.GetValue(), StructuralComparisons.StructuralEqualityComparer)));
                }
            }
            else
            {
                // Two null references are equal. A null and a non-null are not.
                result = (null == (object)rhs);
            }
            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="OcaBlobFixedLen"/> are not equal
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(OcaBlobFixedLen lhs, OcaBlobFixedLen rhs)
        {
            // Defined as the exact negation of ==, so the two operators never disagree.
            return (false == (lhs == rhs));
        }



        /// <summary>
        /// This is the converter for Array.ConvertAll, relying on the implicit conversion from byte
        /// to OcaUint8.
        /// </summary>
        private static OcaUint8 ByteToOcaUint8(byte byte1)
        {
            return byte1;
        }

    }

}
