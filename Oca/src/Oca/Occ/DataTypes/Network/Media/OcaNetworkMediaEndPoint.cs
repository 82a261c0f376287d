/*
 * Managed wrapper around a native media end point, built from a type, a network address, a host
 * ID, a node ID and a port ID. The wrapper holds only the native pointer. Each getter converts a
 * native value back into a managed wrapper, so each read builds a new object. Both constructors
 * hand the native pointers of the component wrappers to one native create call and keep those
 * wrappers alive until the call returns. Equality is decided natively. The hash and the serialized
 * form use the same five values, under keys that the serialization constructor reads back.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.DataTypes.Network.Media
{
    [Serializable()]
    public sealed partial class OcaNetworkMediaEndPoint : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Owned native end point; all reads go through it.
        /// </summary>
        unsafe private global::OcaNative.OcaNetworkMediaEndPoint* m_native;

        // Dispose method.
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // UnsafeDispose is called only when disposing is false, that is, on the finalizer
            // path.
            if (!disposing)
            {
                UnsafeDispose();
            }
        }

        #region Serialization Constructor 
        /// <summary>
        /// Rebuilds the end point from the five entries that GetObjectData writes.
        /// </summary>
        unsafe protected OcaNetworkMediaEndPoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            m_native = (global::OcaNative.OcaNetworkMediaEndPoint*)0;

            // All five values are read before the try, so a missing or mistyped entry throws
            // before any native object is created.
            OcaNetworkMediaEndPointType type = (OcaNetworkMediaEndPointType)info.GetValue("Type", typeof(OcaNetworkMediaEndPointType));
            OcaNetworkAddress networkAddress = (OcaNetworkAddress)info.GetValue("NetworkAddress", typeof(OcaNetworkAddress));
            OcaNetworkHostID hostID = (OcaNetworkHostID)info.GetValue("HostID", typeof(OcaNetworkHostID));
            OcaNetworkNodeID nodeID = (OcaNetworkNodeID)info.GetValue("NodeID", typeof(OcaNetworkNodeID));
            OcaNetworkMediaPortID portID = (OcaNetworkMediaPortID)info.GetValue("PortID", typeof(OcaNetworkMediaPortID));

            // Uses the same create call as the public constructor, passing each component's native
            // pointer.
            try
            {
                m_native = global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_Create(
                    (global::OcaNative.OcaNetworkMediaEndPointType)type,
                    networkAddress.op_Implicit(),
                    hostID.op_Implicit(),
                    nodeID.op_Implicit(),
                    portID.op_Implicit());
            }
            catch
            {
                global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_Dispose(m_native);
                throw;
            }

            // The component wrappers own the pointers just passed, so they must stay reachable
            // until the native create call has returned.
            GC.KeepAlive(networkAddress);
            GC.KeepAlive(hostID);
            GC.KeepAlive(nodeID);
            GC.KeepAlive(portID);
        }
        #endregion

        #region Constructor 
        /// <summary>
        /// Builds the native end point from managed parts; every reference-type part must be
        /// non-null.
        /// </summary>
        unsafe public OcaNetworkMediaEndPoint(OcaNetworkMediaEndPointType type, OcaNetworkAddress networkAddress, OcaNetworkHostID hostID, OcaNetworkNodeID nodeID, OcaNetworkMediaPortID portID)
        {
            m_native = (global::OcaNative.OcaNetworkMediaEndPoint*)0;

            // The null checks run before any native allocation, so a rejected argument leaves
            // m_native null.
            if (null == networkAddress)
            {
                throw new ArgumentNullException("networkAddress");
            }

            if (null == hostID)
            {
                throw new ArgumentNullException("hostID");
            }

            if (null == nodeID)
            {
                throw new ArgumentNullException("nodeID");
            }

            if (null == portID)
            {
                throw new ArgumentNullException("portID");
            }

            // If the native create call throws, the catch block disposes m_native and rethrows.
            try
            {
                m_native = global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_Create(
                    (global::OcaNative.OcaNetworkMediaEndPointType)type,
                    networkAddress.op_Implicit(),
                    hostID.op_Implicit(),
                    nodeID.op_Implicit(),
                    portID.op_Implicit());
            }
            catch
            {
                global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_Dispose(m_native);
                throw;
            }

            // Prevents finalization of the component wrappers while the native create call might
            // still use their pointers.
            GC.KeepAlive(networkAddress);
            GC.KeepAlive(hostID);
            GC.KeepAlive(nodeID);
            GC.KeepAlive(portID);
        }
        #endregion

        #region Explicit Operators
        /// <summary>
        /// Returns the owned native pointer for use in native calls; this object must stay alive
        /// while the pointer is used.
        /// </summary>
        [SpecialName()]
        unsafe public global::OcaNative.OcaNetworkMediaEndPoint* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps an existing native end-point pointer in a new managed instance.
        /// </summary>
        unsafe public static explicit operator OcaNetworkMediaEndPoint(global::OcaNative.OcaNetworkMediaEndPoint* value)
        {
            return new OcaNetworkMediaEndPoint(value);
        }
        #endregion

        #region Properties
        unsafe public OcaNetworkMediaEndPointType EndPointType
        {
            get
            {
                OcaNetworkMediaEndPointType value = (OcaNetworkMediaEndPointType)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_EndPointType(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        /// <summary>
        /// Each read converts the native address into a new managed wrapper, so two reads give
        /// distinct objects that compare equal only through their own equality.
        /// </summary>
        unsafe public OcaNetworkAddress NetworkAddress
        {
            get
            {
                OcaNetworkAddress value = (OcaNetworkAddress)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_NetworkAddress(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaNetworkHostID HostID
        {
            get
            {
                OcaNetworkHostID value = (OcaNetworkHostID)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_HostID(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaNetworkNodeID NodeID
        {
            get
            {
                OcaNetworkNodeID value = (OcaNetworkNodeID)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_NodeID(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaNetworkMediaPortID PortID
        {
            get
            {
                OcaNetworkMediaPortID value = (OcaNetworkMediaPortID)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_PortID(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns true only for a non-null OcaNetworkMediaEndPoint that == judges equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        sealed public override bool Equals(object obj)
        {
            OcaNetworkMediaEndPoint castObj = obj as OcaNetworkMediaEndPoint;

            bool isValid = (null != castObj);

            if (isValid)
            {
                isValid = (this == castObj);
            }

            return isValid;
        }

        /// <summary>
        /// Folds the five field hashes together with XOR, so the result does not depend on the
        /// order of combination.
        /// </summary>
        unsafe sealed public override int GetHashCode()
        {
            // Reads the type straight from native, the same value the EndPointType property
            // returns.
            OcaNetworkMediaEndPointType endPointType = ((OcaNetworkMediaEndPointType)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_EndPointType(m_native));
            GC.KeepAlive(this);

            int nHash = endPointType.GetHashCode() ^ this.NetworkAddress.GetHashCode();

            int mHash = this.HostID.GetHashCode() ^ nHash;

            int nHash1 = this.NodeID.GetHashCode() ^ mHash;

            return this.PortID.GetHashCode() ^ nHash1;
        }

        /// <summary>
        /// Writes the five values under the keys the serialization constructor expects.
        /// </summary>
        unsafe public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            OcaNetworkMediaEndPointType type = (OcaNetworkMediaEndPointType)global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_get_EndPointType(m_native);
            GC.KeepAlive(this);

            // The type is boxed as the managed enum, so deserialization must read it back as
            // OcaNetworkMediaEndPointType.
            info.AddValue("Type", (object)type);
            info.AddValue("NetworkAddress", (object)this.NetworkAddress);
            info.AddValue("HostID", (object)this.HostID);
            info.AddValue("NodeID", (object)this.NodeID);
            info.AddValue("PortID", (object)this.PortID);
        }
        #endregion

        #region Operators
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public static bool operator ==(OcaNetworkMediaEndPoint lhs, OcaNetworkMediaEndPoint rhs)
        {
            bool areEqual = false;

            // Null handling: both null compare equal, one null compares unequal, and two live
            // objects are compared natively.
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    areEqual = global::OcaNative.NativeMethods.OcaNetworkMediaEndPoint_op_Equal(lhs.m_native, rhs.m_native);
                }
            }
            else if (null == (object)rhs)
            {
                areEqual = true;
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return areEqual;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(OcaNetworkMediaEndPoint lhs, OcaNetworkMediaEndPoint rhs)
        {
            return !(lhs == rhs);
        }
        #endregion
    }
}
