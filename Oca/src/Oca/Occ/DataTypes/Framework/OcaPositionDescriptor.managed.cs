/*
 * Wraps a native position descriptor, made of a coordinate system, field flags and float values,
 * in a managed class with serialization, equality and ordering. Every constructor clears the
 * native pointer and then passes the three parts to CreateNative; the serialization constructor
 * first reads them back by property name. Equality and the relational operators handle null on the
 * managed side and pass both native pointers to native Equals, LessThan or GreaterThan. CompareTo
 * is built from Equals and operator <, and Dispose with disposing false releases the native
 * object.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// The OcaPositionDescriptor datatype is used to describe a 2-D or 3-D position in a well-defined coordinate system. 
    /// Multiple timestamped instances of this data type can be provided by an OcaPhysicalPosition object. 
    /// Each instance can be used to describe the object's absolute or relative position, depending on when it was obtained.
    /// <para>OCP.1, Clause 3.2.22, Table 29</para>
    /// </summary>
    [Serializable]    
    public sealed partial class OcaPositionDescriptor: ISerializable, IComparable<OcaPositionDescriptor>
    {
        #region Unmanged type
        /// <summary>
        /// Native descriptor passed to the native comparison functions and returned by op_Implicit.
        /// </summary>
        unsafe global::OcaNative.OcaPositionDescriptor* m_native;
        #endregion

        #region Constructors
        /// <summary>
        /// Reads CoordinateSystem, FieldFlags and Values by property name, then rebuilds the native
        /// object from them as the public constructors do.
        /// </summary>
        protected unsafe OcaPositionDescriptor(SerializationInfo info, StreamingContext context)
        {
            this.m_native = null;

            OcaPositionCoordinateSystem coordinateSystem;
            {
                var proxyValue = (OcaPositionCoordinateSystem)info.GetValue(nameof(CoordinateSystem), typeof(OcaPositionCoordinateSystem));
                coordinateSystem = proxyValue;
            }

            OcaPositionDescriptorFieldFlags fieldFlags;
            {
                var proxyValue = (OcaPositionDescriptorFieldFlags)info.GetValue(nameof(FieldFlags), typeof(OcaPositionDescriptorFieldFlags));
                fieldFlags = proxyValue;
            }

            OcaFloat32[] values;
            {
                var proxyValue = (OcaFloat32[])info.GetValue(nameof(Values), typeof(OcaFloat32[]));
                values = proxyValue;
            }

            this.CreateNative(coordinateSystem, fieldFlags, values);
        }

        /// <summary>
        /// Values is a params array, so coordinates can be listed inline after the flags, e.g.
        /// (system, flags, x, y, z).
        /// </summary>
        public unsafe OcaPositionDescriptor(OcaPositionCoordinateSystem coordinateSystem, OcaPositionDescriptorFieldFlags fieldFlags, params OcaFloat32[] values)
        {
            this.m_native = null;

            this.CreateNative(coordinateSystem, fieldFlags, values);
        }

        /// <summary>
        /// Overload for plain float coordinates; overload resolution sends the float array to the
        /// matching CreateNative.
        /// </summary>
        public unsafe OcaPositionDescriptor(OcaPositionCoordinateSystem coordinateSystem, OcaPositionDescriptorFieldFlags fieldFlags, params float[] values)
        {
            this.m_native = null;

            this.CreateNative(coordinateSystem, fieldFlags, values);
        }
        #endregion

        #region IComparable<OcaPositionDescriptor>
        /// <summary>
        /// Returns 0 when the two are equal or other is null, -1 when this &lt; other, and 1
        /// otherwise. Example: a != b with a &lt; b gives -1; a != b with a not &lt; b gives 1.
        /// </summary>
        public int CompareTo(OcaPositionDescriptor other)
        {
            int iResult = 0;

            // Equals(null) is false, but the null check fails too, so CompareTo(null) yields 0.
            if ((!this.Equals(other)) && (null != other))
            {
                iResult = -1;

                if (this < other)
                {
                    return iResult;
                }
                else
                {
                    // Unequal and not less is taken as greater without calling operator >.
                    return -iResult;
                }
            }

            return iResult;
        }
        #endregion

        #region Overrides of Object
        /// <summary>
        /// Returns a value indicating whether this object a OcaPositionDescriptor value that is the same
        /// as this instance.
        /// <para>
        /// Alias for <see langword="operator"/> <see langword="=="/>.
        /// </para>
        /// </summary>
        /// <param name="obj">another value to compare against</param>
        /// <returns>
        /// <see langword="true"/> if the value of <para><paramref name="obj"/></para> is the same 
        /// as this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public sealed override bool Equals(object obj)
        {
            bool result = false;

            OcaPositionDescriptor value = obj as OcaPositionDescriptor;

            // A null obj or one of another type fails the as-cast and returns false before the
            // operator is reached.
            result = ((null) != value);

            if (result)
            {
                // Defers to operator ==, which asks native Equals about the two pointers.
                result = (this == value);
            }

            return result;
        }
        #endregion


        #region OcaPositionDescriptor Conversions
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaPositionDescriptor* op_Implicit()
        {
            // Callers get the very pointer this object holds, so the wrapper must stay reachable
            // while the pointer is used.
            return this.m_native;
        }

        public static unsafe explicit operator OcaPositionDescriptor(global::OcaNative.OcaPositionDescriptor* value)
        {
            // Builds a managed wrapper through the constructor that takes a native pointer.
            return new OcaPositionDescriptor(value);
        }
        #endregion // OcaPositionDescriptor Conversions


        #region Operator Overloads
        /// <summary>
        /// Two nulls are equal, exactly one null is unequal, and otherwise native Equals decides.
        /// </summary>
        public static unsafe bool operator ==(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            bool result = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    result = global::OcaNative.AESStub.Internal.OCC.DataTypes.Framework.OcaPositionDescriptor.Equals(lhs.m_native, rhs.m_native);
                }
            }
            else if (null == (object)rhs)
            {
                result = true;
            }

            // Keeps both wrappers reachable until the native call has returned, so the
            // finalization path cannot release m_native while it is in use.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return result;
        }
        public static bool operator !=(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            return (!(lhs == rhs));
        }
        /// <summary>
        /// Null sorts first: null &lt; x is true, while x &lt; null and null &lt; null are false.
        /// </summary>
        public static unsafe bool operator <(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            bool result = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    result = global::OcaNative.AESStub.Internal.OCC.DataTypes.Framework.OcaPositionDescriptor.LessThan(lhs.m_native, rhs.m_native);
                }
            }
            else if (null != (object)rhs)
            {
                result = true;
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return result;
        }
        /// <summary>
        /// Defined as not-greater; example: null &lt;= x is true because null &gt; x is false.
        /// </summary>
        public static bool operator <=(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            return (!(lhs > rhs));
        }
        /// <summary>
        /// With both operands non-null, native GreaterThan decides on the two pointers.
        /// </summary>
        public static unsafe bool operator >(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            bool result = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    result = global::OcaNative.AESStub.Internal.OCC.DataTypes.Framework.OcaPositionDescriptor.GreaterThan(lhs.m_native, rhs.m_native);
                }
            }
            else if (null == (object)rhs)
            {
                result = true;
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return result;
        }

        /// <summary>
        /// Defined as not-less; example: null &gt;= x is false because null &lt; x is true, and x
        /// &gt;= null is true.
        /// </summary>
        public static bool operator >=(OcaPositionDescriptor lhs, OcaPositionDescriptor rhs)
        {
            return (!(lhs < rhs));
        }
        #endregion

        #region Destructor
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose(bool disposing)
        {
            // Native release runs only on the disposing-false path.
            if (!disposing)
            {
                ReleaseNative();
            }
        }
        #endregion

    }
}
