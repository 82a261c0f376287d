/*
 * Managed wrappers that each own a pointer to a native OCA object, plus two abstract network
 * classes that forward calls to native functions. Every wrapper constructor reserves a raw block
 * with new_vptr, builds the native object in it with Construct, and returns the block to
 * delete_vptr if construction does not finish. The values come either from constructor arguments
 * or from SerializationInfo entries, under the same keys that GetObjectData writes. Equality goes
 * through the native AreEqual, and GC.KeepAlive holds managed arguments reachable until each
 * native call has returned. The network classes expose static property descriptors and connector
 * and port operations, and each operation returns the native status as an OcaStatus.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
#pragma warning disable 0108, 1591
namespace Oca.Occ.DataTypes.Network {
    using OcaApplicationNetworkServiceIDNative = global::OcaNative.OcaApplicationNetworkServiceID;

    [Serializable()]
    public partial class OcaApplicationNetworkServiceID :
        ISerializable {
        /// <summary>
        /// Owned native object; it stays null until Construct has succeeded, and Native,
        /// op_Implicit and == all hand this pointer to native code.
        /// </summary>
        private unsafe OcaApplicationNetworkServiceIDNative* m_native;

        /// <summary>
        /// Rebuilds the native object from the "Value" entry that GetObjectData writes, so the key
        /// string must stay identical in both places. If the stored value is null,
        /// value.op_Implicit() throws NullReferenceException inside the try, and the finally then
        /// frees the block.
        /// </summary>
        protected unsafe OcaApplicationNetworkServiceID(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    // Cleared first so that the finally test below sees null whenever anything
                    // before the assignment fails.
                    m_native = null;
                    OcaApplicationNetworkServiceIDNative* tmpResult;
                    OcaBlob value = (OcaBlob)info.GetValue("Value", typeof(OcaBlob));
                    // A 32-byte raw block that Construct fills in place; the same count is passed
                    // to delete_vptr below, so a change to one needs the same change to the other.
                    tmpResult = (OcaApplicationNetworkServiceIDNative*)global::OcaNative.NativeMethods.new_vptr(32);
                    try {
                        if (tmpResult != null) {
                            OcaApplicationNetworkServiceIDNative* tmpResult2;
                    // Construct receives the block and the blob's native pointer and returns the
                    // pointer to keep.
                    tmpResult2 = OcaApplicationNetworkServiceIDNative.Construct(tmpResult, value.op_Implicit());
                // Assigned only after Construct returns, so a throw from Construct leaves m_native
                // null and triggers the cleanup in finally.
                m_native = tmpResult2;
            } else {
                m_native = null;
            }
        } finally {
            // Runs on a null allocation, a throw from Construct or a null result from Construct;
            // in each case the raw block goes back to delete_vptr.
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 32);
            }
        }
    // Keeps the blob reachable until Construct has finished with the pointer taken from it.
    GC.KeepAlive(value);
}

        /// <summary>
        /// Allocates nothing and leaves m_native null; a subclass can supply a pointer by
        /// overriding Native.
        /// </summary>
        protected unsafe OcaApplicationNetworkServiceID()
                {
                    m_native = null;
                }
        public unsafe OcaApplicationNetworkServiceID(OcaBlob value)
                {
                    m_native = null;
                    // Rejected before any allocation, so this exception leaves no native block to
                    // free.
                    if (value == null) {
                        throw new System.ArgumentNullException("value");
                    }
                    OcaApplicationNetworkServiceIDNative* tmpResult;
                    tmpResult = (OcaApplicationNetworkServiceIDNative*)global::OcaNative.NativeMethods.new_vptr(32);
                    try {
                        if (tmpResult != null) {
                            OcaApplicationNetworkServiceIDNative* tmpResult0;
                    tmpResult0 = OcaApplicationNetworkServiceIDNative.Construct(tmpResult, value.op_Implicit());
                m_native = tmpResult0;
            } else {
                m_native = null;
            }
        } finally {
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 32);
            }
        }
    GC.KeepAlive(value);
}

        /// <summary>
        /// A null obj or another type fails the as-cast and yields false; otherwise the decision
        /// goes to ==, which asks the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
                {
                    Boolean tmpResult;
                    OcaApplicationNetworkServiceID tmpThat;
                    tmpThat = (obj as OcaApplicationNetworkServiceID);
                    tmpResult = (null != (object)tmpThat);
                    if (tmpResult) {
                        tmpResult = (this == tmpThat);
                    }
                    return tmpResult;
                }
        /// <summary>
        /// The hash is taken from the Value property alone, with no native comparison.
        /// </summary>
        public override Int32 GetHashCode()
                {
                    return Value.GetHashCode();
                }
        /// <summary>
        /// Writes the single "Value" entry that the protected deserialization constructor reads
        /// back.
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    info.AddValue("Value", (object)Value);
                }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe OcaApplicationNetworkServiceIDNative* op_Implicit()
                {
                    // Goes through the virtual Native, so an override changes the pointer that
                    // callers pass into native code.
                    return Native;
                }
        /// <summary>
        /// Wraps an existing native pointer through the pointer-taking constructor; this operator
        /// reserves no block of its own.
        /// </summary>
        public static unsafe explicit operator OcaApplicationNetworkServiceID(global::OcaNative.OcaApplicationNetworkServiceID* value)
                {
                    return new OcaApplicationNetworkServiceID(value);
                }
        /// <summary>
        /// Null cases are settled here: both null gives true, and exactly one null gives false.
        /// Only when both exist does AreEqual compare the native objects, so two distinct wrappers
        /// can still compare equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe Boolean operator ==(OcaApplicationNetworkServiceID lhs, OcaApplicationNetworkServiceID rhs)
                {
                    Boolean tmpResult;
                    // The (object) casts make these plain reference-null tests instead of
                    // recursive calls to this operator.
                    if (null != (object)lhs) {
                        if (null != (object)rhs) {
                            tmpResult = OcaApplicationNetworkServiceIDNative.AreEqual(lhs.Native, rhs.Native);
                        } else {
                            tmpResult = false;
                        }
                    } else {
                        tmpResult = (null != (object)rhs) ? false : true;
                    }
                    // Both operands stay reachable until AreEqual has finished reading their
                    // native pointers.
                    GC.KeepAlive(lhs);
                    GC.KeepAlive(rhs);
                    return tmpResult;
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(OcaApplicationNetworkServiceID lhs, OcaApplicationNetworkServiceID rhs)
                {
                    // Negates ==, so the same null rules apply: (null != null) is false.
                    return !(lhs == rhs);
                }
        /// <summary>
        /// Virtual accessor that == and op_Implicit both read, so a subclass override redirects
        /// both.
        /// </summary>
        protected virtual unsafe OcaApplicationNetworkServiceIDNative* Native {
            get {
                return m_native;
            }
        }
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                    // DestroyNative runs only when disposing is false; a call with true releases nothing
                    // in this method.
                    if (!disposing) {
                        DestroyNative();
                    }
                }
    }
}

namespace Oca.Occ.DataTypes.Network {
    using OcaNetworkSystemInterfaceDescriptorNative = global::OcaNative.OcaNetworkSystemInterfaceDescriptor;

    [Serializable()]
    public partial class OcaNetworkSystemInterfaceDescriptor :
        ISerializable {
        /// <summary>
        /// Owned native object, set only after a successful Construct and read through Native.
        /// </summary>
        private unsafe OcaNetworkSystemInterfaceDescriptorNative* m_native;

        /// <summary>
        /// Reads "SystemInterfaceHandle" and "MyNetworkAddress", the keys GetObjectData writes. The
        /// first key carries the SystemInterfaceParameters value under a different name, so
        /// renaming it on one side only breaks round trips.
        /// </summary>
        protected unsafe OcaNetworkSystemInterfaceDescriptor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    m_native = null;
                    OcaNetworkSystemInterfaceDescriptorNative* tmpResult;
                    OcaNetworkAddress myNetworkAddress;
                    OcaBlob systemInterfaceHandle = (OcaBlob)info.GetValue("SystemInterfaceHandle", typeof(OcaBlob));
                    myNetworkAddress = (OcaNetworkAddress)info.GetValue("MyNetworkAddress", typeof(OcaNetworkAddress));
                    // A 64-byte raw block, matched by the size passed to delete_vptr; both
                    // wrappers' native pointers go to Construct inside the try.
                    tmpResult = (OcaNetworkSystemInterfaceDescriptorNative*)global::OcaNative.NativeMethods.new_vptr(64);
                    try {
                        if (tmpResult != null) {
                            OcaNetworkSystemInterfaceDescriptorNative* tmpResult2;
                    // A null entry from deserialization throws NullReferenceException at its
                    // op_Implicit call here, and the finally then frees the block.
                    tmpResult2 = OcaNetworkSystemInterfaceDescriptorNative.Construct(tmpResult, systemInterfaceHandle.op_Implicit(), myNetworkAddress.op_Implicit());
                m_native = tmpResult2;
            } else {
                m_native = null;
            }
        } finally {
            // Frees the block whenever no native object was kept, including after a throw from
            // Construct.
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 64);
            }
        }
    // Both arguments stay reachable until Construct has returned, because only their raw pointers
    // were passed.
    GC.KeepAlive(systemInterfaceHandle);
    GC.KeepAlive(myNetworkAddress);
}

        protected unsafe OcaNetworkSystemInterfaceDescriptor()
                {
                    m_native = null;
                }
        /// <summary>
        /// Both arguments are checked before allocation; systemInterfaceParameters is checked
        /// first, so when both are null the exception names it.
        /// </summary>
        public unsafe OcaNetworkSystemInterfaceDescriptor(OcaBlob systemInterfaceParameters, OcaNetworkAddress myNetworkAddress)
                {
                    m_native = null;
                    if (systemInterfaceParameters == null) {
                        throw new System.ArgumentNullException("systemInterfaceParameters");
                    }

                    if (myNetworkAddress == null) {
                        throw new System.ArgumentNullException("myNetworkAddress");
                    }

                    OcaNetworkSystemInterfaceDescriptorNative* tmpResult;
                    tmpResult = (OcaNetworkSystemInterfaceDescriptorNative*)global::OcaNative.NativeMethods.new_vptr(64);
                    try {
                        if (tmpResult != null) {
                            OcaNetworkSystemInterfaceDescriptorNative* tmpResult1;
                    tmpResult1 = OcaNetworkSystemInterfaceDescriptorNative.Construct(tmpResult, systemInterfaceParameters.op_Implicit(), myNetworkAddress.op_Implicit());
                m_native = tmpResult1;
            } else {
                m_native = null;
            }
        } finally {
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 64);
            }
        }
    GC.KeepAlive(systemInterfaceParameters);
    GC.KeepAlive(myNetworkAddress);
}

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
                {
                    Boolean tmpResult;
                    OcaNetworkSystemInterfaceDescriptor tmpThat;
                    // The as-cast turns null or a foreign type into false before == is consulted.
                    tmpThat = (obj as OcaNetworkSystemInterfaceDescriptor);
                    tmpResult = (null != (object)tmpThat);
                    if (tmpResult) {
                        tmpResult = (this == tmpThat);
                    }
                    return tmpResult;
                }
        public override Int32 GetHashCode()
                {
                    // XOR of the two component hashes: for example, hashes 6 and 3 give 5, and two
                    // equal component hashes give 0.
                    return (SystemInterfaceParameters.GetHashCode()) ^ (MyNetworkAddress.GetHashCode());
                }
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    // The key differs from the property name; the deserialization constructor
                    // reads this same key.
                    info.AddValue("SystemInterfaceHandle", (object)SystemInterfaceParameters);
                    info.AddValue("MyNetworkAddress", (object)MyNetworkAddress);
                }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe OcaNetworkSystemInterfaceDescriptorNative* op_Implicit()
                {
                    return Native;
                }
        public static unsafe explicit operator OcaNetworkSystemInterfaceDescriptor(global::OcaNative.OcaNetworkSystemInterfaceDescriptor* value)
                {
                    // Wraps a native pointer through the pointer constructor; nothing is reserved
                    // here.
                    return new OcaNetworkSystemInterfaceDescriptor(value);
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe Boolean operator ==(OcaNetworkSystemInterfaceDescriptor lhs, OcaNetworkSystemInterfaceDescriptor rhs)
                {
                    Boolean tmpResult;
                    if (null != (object)lhs) {
                        if (null != (object)rhs) {
                            // Reached only when both sides are non-null; AreEqual decides from the
                            // two native objects.
                            tmpResult = OcaNetworkSystemInterfaceDescriptorNative.AreEqual(lhs.Native, rhs.Native);
                        } else {
                            tmpResult = false;
                        }
                    } else {
                        tmpResult = (null != (object)rhs) ? false : true;
                    }
                    // Operands stay reachable until AreEqual has returned.
                    GC.KeepAlive(lhs);
                    GC.KeepAlive(rhs);
                    return tmpResult;
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(OcaNetworkSystemInterfaceDescriptor lhs, OcaNetworkSystemInterfaceDescriptor rhs)
                {
                    return !(lhs == rhs);
                }
        /// <summary>
        /// Virtual source of the pointer for == and op_Implicit.
        /// </summary>
        protected virtual unsafe OcaNetworkSystemInterfaceDescriptorNative* Native {
            get {
                return m_native;
            }
        }
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                    // The same disposing rule as in the service ID type: DestroyNative is reached
                    // only when disposing is false.
                    if (!disposing) {
                        DestroyNative();
                    }
                }
    }
}

namespace Oca.Occ.ControlClasses.Networks {
    using Oca.Occ.DataTypes.Framework;
    using OcaControlNetworkNative = global::OcaNative.OcaControlNetwork;
    using OcaPropertyDescriptorNative = global::OcaNative.OcaPropertyDescriptor;

    /// <summary>
    /// An abstract network type whose only addition is a static descriptor for its protocol
    /// property.
    /// </summary>
    public abstract class OcaControlNetwork : OcaApplicationNetwork {
        /// <summary>
        /// Each read calls the native static accessor again and converts the returned pointer with
        /// OcaPropertyDescriptor's explicit conversion; nothing is cached.
        /// </summary>
        public static unsafe OcaPropertyDescriptor ProtocolPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaControlNetworkNative.s_ProtocolPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        /// <summary>
        /// Protected, so only derived network classes can construct it.
        /// </summary>
        protected OcaControlNetwork()
                {
                }
    }
}

namespace Oca.Occ.ControlClasses.Networks {
    using Oca.Occ.DataTypes.Framework;
    using OcaMediaTransportNetworkNative = global::OcaNative.OcaMediaTransportNetwork;
    using OcaStatusNative = global::OcaNative.OcaStatus;
    using OcaPropertyDescriptorNative = global::OcaNative.OcaPropertyDescriptor;

    /// <summary>
    /// An abstract network type with static property descriptors and instance methods. Each
    /// instance method reinterprets the inherited Native pointer as this native type and returns
    /// the native status.
    /// </summary>
    public abstract class OcaMediaTransportNetwork : OcaApplicationNetwork {
        /// <summary>
        /// Each descriptor getter in this class follows this pattern: a fresh native static call,
        /// then an explicit conversion to the managed descriptor.
        /// </summary>
        public static unsafe OcaPropertyDescriptor ProtocolPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_ProtocolPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        /// <summary>
        /// Every read makes a new native call; callers that need the descriptor repeatedly can keep
        /// the returned object.
        /// </summary>
        public static unsafe OcaPropertyDescriptor PortsPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_PortsPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        public static unsafe OcaPropertyDescriptor MaxSourceConnectorsPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_MaxSourceConnectorsPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        public static unsafe OcaPropertyDescriptor MaxSinkConnectorsPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_MaxSinkConnectorsPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        public static unsafe OcaPropertyDescriptor MaxPinsPerConnectorPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_MaxPinsPerConnectorPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        public static unsafe OcaPropertyDescriptor MaxPortsPerPinPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_MaxPortsPerPinPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        /// <summary>
        /// The alignment level and alignment gain descriptors pair with SetConnectorAlignmentLevel
        /// and SetConnectorAlignmentGain below.
        /// </summary>
        public static unsafe OcaPropertyDescriptor AlignmentLevelPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_AlignmentLevelPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        public static unsafe OcaPropertyDescriptor AlignmentGainPropertyDescriptor {
            get {
                OcaPropertyDescriptorNative* tmpResult;
                tmpResult = OcaMediaTransportNetworkNative.s_AlignmentGainPropertyDescriptor();
                return (OcaPropertyDescriptor)tmpResult;
            }
        }
        /// <summary>
        /// Null id or name throws ArgumentNullException before native code runs. Other failures
        /// come back as the returned OcaStatus, which this method does not inspect.
        /// </summary>
        public unsafe OcaStatus SetPortName(Oca.Occ.DataTypes.BlockMatrix.OcaPortID id, Oca.Occ.DataTypes.OcaString name)
                {
                    if (id == null) {
                        throw new System.ArgumentNullException("id");
                    }

                    if (name == null) {
                        throw new System.ArgumentNullException("name");
                    }

                    OcaStatusNative tmpResult;
                    // The inherited Native pointer is cast to the media-transport native type; id
                    // and name cross as their native pointers.
                    tmpResult = OcaMediaTransportNetworkNative.SetPortName((OcaMediaTransportNetworkNative*)(Native), id.op_Implicit(), name.op_Implicit());
                    GC.KeepAlive(id);
                    GC.KeepAlive(name);
                    // Keeps this object, and so the pointer taken from Native, reachable until the
                    // native call has returned.
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// connectorID crosses as a UInt16 and command as the native enum, both by explicit cast;
        /// this method checks neither range.
        /// </summary>
        public unsafe OcaStatus ControlConnector(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorCommand command)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.ControlConnector((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID), (global::OcaNative.OcaMediaConnectorCommand)(command));
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// connection has no null check, so a null argument throws NullReferenceException at
        /// connection.op_Implicit() before the native call.
        /// </summary>
        public unsafe OcaStatus SetConnectorConnection(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaConnection.OcaMediaConnection connection)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.SetConnectorConnection((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID), connection.op_Implicit());
                    // connection stays reachable until the native call has finished with its
                    // pointer.
                    GC.KeepAlive(connection);
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// As with SetConnectorConnection, a null coding fails at op_Implicit rather than with
        /// ArgumentNullException.
        /// </summary>
        public unsafe OcaStatus SetConnectorCoding(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCoding coding)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.SetConnectorCoding((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID), coding.op_Implicit());
                    GC.KeepAlive(coding);
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// The dBFS level crosses as a Single through an explicit conversion; no range check
        /// happens here.
        /// </summary>
        public unsafe OcaStatus SetConnectorAlignmentLevel(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Worker.OcaDBfs level)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.SetConnectorAlignmentLevel((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID), (Single)(level));
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// The gain crosses as a Single; only this object needs GC.KeepAlive, because no other
        /// managed pointer is passed.
        /// </summary>
        public unsafe OcaStatus SetConnectorAlignmentGain(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Worker.OcaDB gain)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.SetConnectorAlignmentGain((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID), (Single)(gain));
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }

        /// <summary>
        /// Only the connector number is sent; the native status tells whether the delete took
        /// place.
        /// </summary>
        public unsafe OcaStatus DeleteConnector(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID)
                {
                    OcaStatusNative tmpResult;
                    tmpResult = OcaMediaTransportNetworkNative.DeleteConnector((OcaMediaTransportNetworkNative*)(Native), (UInt16)(connectorID));
                    GC.KeepAlive(this);
                    return (OcaStatus)tmpResult;
                }
        /// <summary>
        /// Protected, so only derived classes can construct it.
        /// </summary>
        protected OcaMediaTransportNetwork()
                {
                }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaCoding {
    using OcaMediaCodingNative = global::OcaNative.OcaMediaCoding;

    [Serializable()]
    public sealed partial class OcaMediaCoding :
        ISerializable {
        /// <summary>
        /// Owned native object; this sealed type has no Native property, so op_Implicit and == read
        /// the field directly.
        /// </summary>
        private unsafe OcaMediaCodingNative* m_native;

        /// <summary>
        /// Picks one of three native constructors from the stored entries. With parameters "x" and
        /// a valid clock, it calls Construct(parameters, clock). With parameters "x" and an Invalid
        /// clock, it calls Construct(parameters). With parameters that are null or "   ", it calls
        /// Construct(schemeID, clock) and passes the clock even when it is Invalid.
        /// </summary>
        protected unsafe OcaMediaCoding(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    m_native = null;
                    OcaMediaCodingNative* tmpResult;
                    OcaMediaCodingNative* tmpResult1;
                    Oca.Occ.DataTypes.Framework.OcaONo clockONo;
                    OcaMediaCodingNative* tmpResult2;
                    OcaMediaCodingNative* tmpResult3;
                    OcaMediaCodingSchemeID codingSchemeID = (OcaMediaCodingSchemeID)info.GetValue("CodingSchemeID", typeof(OcaMediaCodingSchemeID));
                    OcaString codecParameters1 = (OcaString)info.GetValue("CodecParameters", typeof(OcaString));
                    clockONo = (Oca.Occ.DataTypes.Framework.OcaONo)info.GetValue("ClockONo", typeof(Oca.Occ.DataTypes.Framework.OcaONo));
                    // A null OcaString or a whitespace-only Value sends control to the
                    // coding-scheme branch at the end; codingSchemeID is used only there.
                    if (((null != (object)codecParameters1)) && (!string.IsNullOrWhiteSpace(codecParameters1.Value))) {
                        // With parameters present, a valid clock object number is passed along;
                        // otherwise it is dropped.
                        if (Oca.Occ.DataTypes.Framework.OcaONo.Invalid != clockONo) {
                            // A 72-byte block in every branch, matched by each delete_vptr call.
                            tmpResult = (OcaMediaCodingNative*)global::OcaNative.NativeMethods.new_vptr(72);
                            try {
                                if (tmpResult != null) {
                            tmpResult1 = OcaMediaCodingNative.Construct(tmpResult, codecParameters1.op_Implicit(), (UInt32)(clockONo));
                    m_native = tmpResult1;
                } else {
                    m_native = null;
                }
            } finally {
                if (m_native == null) {
                    global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 72);
                }
            }
        } else {
            // Parameters without a clock: the one-argument Construct overload.
            tmpResult2 = (OcaMediaCodingNative*)global::OcaNative.NativeMethods.new_vptr(72);
            try {
                if (tmpResult2 != null) {
                            tmpResult3 = OcaMediaCodingNative.Construct(tmpResult2, codecParameters1.op_Implicit());
                    m_native = tmpResult3;
                } else {
                    m_native = null;
                }
            } finally {
                if (m_native == null) {
                    global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult2, 72);
                }
            }
        }
    } else {
        // No usable codec parameters: the scheme ID and clock number are passed as UInt16 and
        // UInt32.
        tmpResult2 = (OcaMediaCodingNative*)global::OcaNative.NativeMethods.new_vptr(72);
        try {
                        if (tmpResult2 != null) {
                            tmpResult3 = OcaMediaCodingNative.Construct(tmpResult2, (UInt16)(codingSchemeID), (UInt32)(clockONo));
                    m_native = tmpResult3;
                } else {
                    m_native = null;
                }
            } finally {
                if (m_native == null) {
                    global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult2, 72);
                }
            }
        }
    // codecParameters1 is the only managed object whose pointer may have been passed; the other
    // two values crossed as converted scalars.
    GC.KeepAlive(codecParameters1);
}

        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override Boolean Equals(object obj)
                {
                    Boolean tmpResult;
                    OcaMediaCoding tmpThat;
                    // Null or another type yields false here; otherwise the decision goes to ==.
                    tmpThat = (obj as OcaMediaCoding);
                    tmpResult = (null != (object)tmpThat);
                    if (tmpResult) {
                        tmpResult = (this == tmpThat);
                    }
                    return tmpResult;
                }
        /// <summary>
        /// XOR of the three component hashes; because XOR ignores order, swapping two component
        /// hashes gives the same result. For example, 1 ^ 2 ^ 4 = 7.
        /// </summary>
        public sealed override Int32 GetHashCode()
                {
                    Int32 tmpResult;
                    Int32 tmpResult1;
                    Oca.Occ.DataTypes.Framework.OcaONo tmpResult2;
                    OcaMediaCodingSchemeID codingSchemeID = CodingSchemeID;
                    tmpResult2 = ClockONo;
                    tmpResult1 = (CodecParameters.GetHashCode()) ^ (tmpResult2.GetHashCode());
                    tmpResult = (codingSchemeID.GetHashCode()) ^ (tmpResult1);
                    return tmpResult;
                }
        /// <summary>
        /// Writes all three entries, including CodingSchemeID, even though deserialization uses it
        /// only when the codec parameters are empty.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    OcaMediaCodingSchemeID codingSchemeID = CodingSchemeID;
                    info.AddValue("CodingSchemeID", (object)codingSchemeID);
                    info.AddValue("CodecParameters", (object)CodecParameters);
                    Oca.Occ.DataTypes.Framework.OcaONo clockONo = ClockONo;
                    info.AddValue("ClockONo", (object)clockONo);
                }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe OcaMediaCodingNative* op_Implicit()
                {
                    // Returns the field itself, since there is no virtual accessor to override.
                    return m_native;
                }
        public static unsafe explicit operator OcaMediaCoding(global::OcaNative.OcaMediaCoding* value)
                {
                    // Wraps an existing native pointer; this operator reserves no block.
                    return new OcaMediaCoding(value);
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe Boolean operator ==(OcaMediaCoding lhs, OcaMediaCoding rhs)
                {
                    Boolean tmpResult;
                    // Both null gives true and exactly one null gives false; AreEqual is called
                    // only when both objects exist.
                    if (null != (object)lhs) {
                        if (null != (object)rhs) {
                            tmpResult = OcaMediaCodingNative.AreEqual(lhs.m_native, rhs.m_native);
                        } else {
                            tmpResult = false;
                        }
                    } else {
                        tmpResult = (null != (object)rhs) ? false : true;
                    }
                    // Operands stay reachable until AreEqual has returned.
                    GC.KeepAlive(lhs);
                    GC.KeepAlive(rhs);
                    return tmpResult;
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(OcaMediaCoding lhs, OcaMediaCoding rhs)
                {
                    return !(lhs == rhs);
                }
        [HandleProcessCorruptedStateExceptions()]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                    // DestroyNative is reached only when disposing is false.
                    if (!disposing) {
                        DestroyNative();
                    }
                }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaConnection {
    using OcaMediaConnectionNative = global::OcaNative.OcaMediaConnection;

    [Serializable()]
    public sealed partial class OcaMediaConnection :
        ISerializable {
        /// <summary>
        /// Owned native object, set after a successful Construct and read directly by op_Implicit
        /// and ==.
        /// </summary>
        private unsafe OcaMediaConnectionNative* m_native;

        /// <summary>
        /// Reads "Secure", "StreamParameters" and "StreamCastMode" into a 56-byte block. secure and
        /// the cast mode cross as converted scalars, and the stream parameters cross as a pointer;
        /// a null stream parameters entry throws inside the try, and the block is then freed.
        /// </summary>
        protected unsafe OcaMediaConnection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    m_native = null;
                    OcaMediaConnectionNative* tmpResult;
                    Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters streamParameters;
                    OcaMediaStreamCastMode streamCastMode;
                    OcaBoolean secure = (OcaBoolean)info.GetValue("Secure", typeof(OcaBoolean));
                    streamParameters = (Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters)info.GetValue("StreamParameters", typeof(Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters));
                    streamCastMode = (OcaMediaStreamCastMode)info.GetValue("StreamCastMode", typeof(OcaMediaStreamCastMode));
                    // The same count, 56, is passed to delete_vptr below.
                    tmpResult = (OcaMediaConnectionNative*)global::OcaNative.NativeMethods.new_vptr(56);
                    try {
                        if (tmpResult != null) {
                            OcaMediaConnectionNative* tmpResult1;
                    tmpResult1 = OcaMediaConnectionNative.Construct(tmpResult, (Boolean)(secure), streamParameters.op_Implicit(), (global::OcaNative.OcaMediaStreamCastMode )(streamCastMode));
                m_native = tmpResult1;
            } else {
                m_native = null;
            }
        } finally {
            // Frees the block if Construct threw or returned null.
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult, 56);
            }
        }
    // Only streamParameters needs holding, because it is the only argument passed as a pointer.
    GC.KeepAlive(streamParameters);
}

        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override Boolean Equals(object obj)
                {
                    Boolean tmpResult;
                    OcaMediaConnection tmpThat;
                    // Null or another type gives false before == is consulted.
                    tmpThat = (obj as OcaMediaConnection);
                    tmpResult = (null != (object)tmpThat);
                    if (tmpResult) {
                        tmpResult = (this == tmpThat);
                    }
                    return tmpResult;
                }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe OcaMediaConnectionNative* op_Implicit()
                {
                    // The raw native pointer, as passed to native calls such as
                    // SetConnectorConnection.
                    return m_native;
                }
        public static unsafe explicit operator OcaMediaConnection(global::OcaNative.OcaMediaConnection* value)
                {
                    // Wraps a native pointer; no block is reserved here.
                    return new OcaMediaConnection(value);
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe Boolean operator ==(OcaMediaConnection lhs, OcaMediaConnection rhs)
                {
                    Boolean tmpResult;
                    if (null != (object)lhs) {
                        if (null != (object)rhs) {
                            // Both sides exist; AreEqual compares their native objects.
                            tmpResult = OcaMediaConnectionNative.AreEqual(lhs.m_native, rhs.m_native);
                        } else {
                            tmpResult = false;
                        }
                    } else {
                        tmpResult = (null != (object)rhs) ? false : true;
                    }
                    // Operands stay reachable until AreEqual has returned.
                    GC.KeepAlive(lhs);
                    GC.KeepAlive(rhs);
                    return tmpResult;
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(OcaMediaConnection lhs, OcaMediaConnection rhs)
                {
                    return !(lhs == rhs);
                }
        [HandleProcessCorruptedStateExceptions()]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                    // As in the other wrappers, teardown runs only on the disposing == false path.
                    if (!disposing) {
                        DestroyNative();
                    }
                }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaConnector {
    using OcaMediaConnectorStatusNative = global::OcaNative.OcaMediaConnectorStatus;

    [Serializable()]
    public sealed partial class OcaMediaConnectorStatus :
        ISerializable {
        /// <summary>
        /// Owned native object for the connector status, set after a successful Construct.
        /// </summary>
        private unsafe OcaMediaConnectorStatusNative* m_native;

        /// <summary>
        /// Reads "ConnectorId", "State" and "ErrorCode" and passes all three as converted scalars.
        /// For that reason no GC.KeepAlive follows this constructor.
        /// </summary>
        protected unsafe OcaMediaConnectorStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    m_native = null;
                    OcaMediaConnectorStatusNative* tmpResult1;
                    OcaMediaConnectorState state;
                    OcaUint16 errorCode;
                    OcaMediaConnectorID connectorId = (OcaMediaConnectorID)info.GetValue("ConnectorId", typeof(OcaMediaConnectorID));
                    state = (OcaMediaConnectorState)info.GetValue("State", typeof(OcaMediaConnectorState));
                    errorCode = (OcaUint16)info.GetValue("ErrorCode", typeof(OcaUint16));
                    // A 24-byte block, matched by the size passed to delete_vptr below.
                    tmpResult1 = (OcaMediaConnectorStatusNative*)global::OcaNative.NativeMethods.new_vptr(24);
                    try {
                        if (tmpResult1 != null) {
                            OcaMediaConnectorStatusNative* tmpResult;
                    tmpResult = OcaMediaConnectorStatusNative.Construct(tmpResult1, (UInt16)(connectorId), (global::OcaNative.OcaMediaConnectorState)(state), (UInt16)(errorCode));
                m_native = tmpResult;
            } else {
                m_native = null;
            }
        } finally {
            // Frees the block if Construct threw or returned null, leaving m_native null.
            if (m_native == null) {
                global::OcaNative.NativeMethods.delete_vptr((void*)tmpResult1, 24);
            }
        }
}

        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override Boolean Equals(object obj)
                {
                    Boolean tmpResult;
                    OcaMediaConnectorStatus tmpThat;
                    // Null or another type gives false here.
                    tmpThat = (obj as OcaMediaConnectorStatus);
                    tmpResult = (null != (object)tmpThat);
                    if (tmpResult) {
                        tmpResult = (this == tmpThat);
                    }
                    return tmpResult;
                }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe OcaMediaConnectorStatusNative* op_Implicit()
                {
                    // Returns the field directly; there is no overridable accessor.
                    return m_native;
                }
        public static unsafe explicit operator OcaMediaConnectorStatus(global::OcaNative.OcaMediaConnectorStatus* value)
                {
                    // Wraps an existing native pointer without reserving a block.
                    return new OcaMediaConnectorStatus(value);
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe Boolean operator ==(OcaMediaConnectorStatus lhs, OcaMediaConnectorStatus rhs)
                {
                    Boolean tmpResult;
                    if (null != (object)lhs) {
                        if (null != (object)rhs) {
                            // Reached only when both exist; AreEqual decides.
                            tmpResult = OcaMediaConnectorStatusNative.AreEqual(lhs.m_native, rhs.m_native);
                        } else {
                            tmpResult = false;
                        }
                    } else {
                        tmpResult = (null != (object)rhs) ? false : true;
                    }
                    // Operands stay reachable until AreEqual has returned.
                    GC.KeepAlive(lhs);
                    GC.KeepAlive(rhs);
                    return tmpResult;
                }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(OcaMediaConnectorStatus lhs, OcaMediaConnectorStatus rhs)
                {
                    return !(lhs == rhs);
                }
        [HandleProcessCorruptedStateExceptions()]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
                {
                    // DestroyNative is reached only when disposing is false.
                    if (!disposing) {
                        DestroyNative();
                    }
                }
    }
}
#pragma warning restore 0108, 1591
