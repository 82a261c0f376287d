/*
 * Wraps a native ST 2110 network service ID in the managed OcaApplicationNetworkServiceID type and
 * keeps the native pointer in m_native until Dispose. Both constructors build the native object
 * from a string. One takes the caller's name; the other reads the "DeviceName" entry that
 * GetObjectData writes, so serialization round-trips through the service name. Equality is decided
 * in operator ==, which compares the two native objects through the base type's native comparison.
 * Equals and != are both defined in terms of it.
 */
using Oca;
using Oca.Occ.DataTypes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.DataTypes
{
    [Serializable]
    public sealed unsafe partial class OmneoMediaTransportNetworkSt2110ServiceID : Oca.Occ.DataTypes.Network.OcaApplicationNetworkServiceID
    {
        /// <summary>
        /// Deserialization path: the "DeviceName" key read here must match the key GetObjectData
        /// writes, or a round trip cannot find the value.
        /// </summary>
        protected OmneoMediaTransportNetworkSt2110ServiceID(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_native = null;
            Oca.Occ.DataTypes.OcaString deviceName = (Oca.Occ.DataTypes.OcaString)info.GetValue("DeviceName", typeof(Oca.Occ.DataTypes.OcaString));
            m_native = global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110ServiceID_CreateFromString(deviceName.op_Implicit());
            // Keeps the managed string reachable until the native create call has finished reading
            // the pointer taken from it.
            GC.KeepAlive(deviceName);
            GC.KeepAlive(this);
        }

        public OmneoMediaTransportNetworkSt2110ServiceID(Oca.Occ.DataTypes.OcaString serviceName)
        {
            m_native = null;
            // Casting to object makes this a plain reference test, so no overloaded == on the
            // string type is invoked.
            if (null == (object)serviceName)
            {
                throw new ArgumentNullException("serviceName");
            }
            m_native = global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110ServiceID_CreateFromString(serviceName.op_Implicit());
            GC.KeepAlive(serviceName);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public sealed override bool Equals(object obj)
        {
            bool isEqual;
            // An argument of any other type, or null, gives false without reaching the native
            // comparison.
            OmneoMediaTransportNetworkSt2110ServiceID omneoMediaTransportNetworkSt2110ServiceID = obj as OmneoMediaTransportNetworkSt2110ServiceID;
            isEqual = null != omneoMediaTransportNetworkSt2110ServiceID;
            if (isEqual)
            {
                isEqual = this == omneoMediaTransportNetworkSt2110ServiceID;
            }
            return isEqual;
        }

        public sealed override int GetHashCode()
        {
            int hashCode = ServiceName.GetHashCode();
            GC.KeepAlive(this);
            return hashCode;
        }

        public sealed override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The ServiceName value is stored under the "DeviceName" key, which is the key the
            // deserializing constructor reads back.
            info.AddValue("DeviceName", ServiceName);
            GC.KeepAlive(this);
        }

        [SpecialName]
        public global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* op_Implicit()
        {
            return m_native;
        }

        public static explicit operator OmneoMediaTransportNetworkSt2110ServiceID(global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID* value)
        {
            return new OmneoMediaTransportNetworkSt2110ServiceID(value);
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator ==(OmneoMediaTransportNetworkSt2110ServiceID lhs, OmneoMediaTransportNetworkSt2110ServiceID rhs)
        {
            bool isEqual = false;
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    isEqual = global::OcaNative.NativeMethods.OcaApplicationNetworkServiceID_operator_eq__OcaApplicationNetworkServiceID_cref((global::OcaNative.OcaApplicationNetworkServiceID*)lhs.m_native, (global::OcaNative.OcaApplicationNetworkServiceID*)rhs.m_native);
                }
            }
            else
            {
                bool bothNull;
                if (null != (object)rhs)
                {
                    // isEqual is still false here, so a null lhs with a non-null rhs yields false.
                    bothNull = isEqual;
                }
                else
                {
                    bothNull = true;
                }
                isEqual = bothNull;
            }
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return isEqual;
        }

        [return: MarshalAs(UnmanagedType.I1)]
        public static bool operator !=(OmneoMediaTransportNetworkSt2110ServiceID lhs, OmneoMediaTransportNetworkSt2110ServiceID rhs)
        {
            return !(lhs == rhs);
        }

        [HandleProcessCorruptedStateExceptions]
		protected sealed override void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			if (!disposing)
			{
				// The finally makes base.Dispose run even if the native destroy call throws.
				try
				{
                    global::OcaNative.NativeMethods.OmneoMediaTransportNetworkSt2110ServiceID_Destroy((global::OcaNative.OmneoMediaTransportNetworkSt2110ServiceID*)m_native);
				}
				finally
                {
                    base.Dispose(disposing);
				}
			}
		}
    }
}
