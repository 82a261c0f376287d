/*
 * Wraps three native network value structures (node ID, network address and system interface ID)
 * in serializable managed classes whose state is held in native memory reached through m_native.
 * Each public or deserialization constructor allocates the native structure with Module1.@new,
 * builds it with the matching _Construct call from its arguments' native pointers, and frees it
 * with Module1.delete if building throws. Properties convert field addresses inside the native
 * structure into wrapper objects, and equality goes through the native _Equals functions.
 * GetObjectData writes the same keys the deserialization constructor reads, and the finalizer
 * reaches a per-class Finalize_ method through Dispose(false).
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Runtime.InteropServices;




using Oca.Occ.DataTypes.Network.Control;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.DataTypes
{
namespace Network
{
        /// <summary>
    /// Defines Node ID Class
    /// </summary>
    [Serializable]
    public partial class OcaNetworkNodeID : ISerializable
    {
        /// <summary>
        /// Rebuilds the ID from the "Value" entry that GetObjectData writes. There is no explicit
        /// null check here, so a null entry makes value.op_Implicit() throw inside the try, and the
        /// allocation is released before the exception leaves.
        /// </summary>
        protected unsafe OcaNetworkNodeID(SerializationInfo info, StreamingContext context)
        {
            // m_native stays null until native construction has succeeded, because a finalizer can
            // still run on an object whose constructor threw.
            m_native = null;
            var value = (OcaBlob) info.GetValue("Value", typeof(OcaBlob));
            // Native memory is allocated first and then built in place by Module1.OcaNetworkNodeID_Construct, whose
            // return value becomes m_native.
            var this_ptr = (global::OcaNative.OcaNetworkNodeID*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkNodeID));
            try
            {
                global::OcaNative.OcaNetworkNodeID* native_this;
                // A null result from Module1.@new raises no exception; the object is simply left
                // with a null m_native.
                if(this_ptr != null)
                {
                    native_this = global::OcaNative.Module1.OcaNetworkNodeID_Construct(this_ptr, value.op_Implicit());
                }
                else native_this = null;
                // Keeps value reachable until Construct has returned, so it is not collected while
                // its native pointer is still being read.
                GC.KeepAlive(value);
                m_native = native_this;
            }
            catch
            {
                // Only the raw allocation is freed, because m_native was never set and nothing
                // else refers to it.
                if(this_ptr != null)
                {
                    global::OcaNative.Module1.delete(this_ptr);
                }
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }


        /// <summary>
        /// Creates an object without a native structure. Native is virtual, so a derived class can
        /// supply its own pointer.
        /// </summary>
        protected unsafe OcaNetworkNodeID()
        {
            m_native = null;
        }


        public unsafe OcaNetworkNodeID(OcaBlob value)
        {
            m_native = null;
            // The null check runs before allocation, so a null argument throws without touching
            // native memory.
            if(null == value)
            {
               throw new ArgumentNullException("value");
            }
            // The outer finally keeps value alive on both the success path and the failure path,
            // covering the whole span in which Construct reads through its pointer.
            try
            {
                var this_ptr = (global::OcaNative.OcaNetworkNodeID*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkNodeID));
                try
                {
                    global::OcaNative.OcaNetworkNodeID* native_this;
                    if(this_ptr != null)
                    {
                        native_this = global::OcaNative.Module1.OcaNetworkNodeID_Construct(this_ptr, value.op_Implicit());
                    }
                    else native_this = null;
                    m_native = native_this;
                }
                catch
                {
                    if(this_ptr != null)
                    {
                        global::OcaNative.Module1.delete(this_ptr);
                    }
                    throw;
                }
            }
            finally
            {
                GC.KeepAlive(value);
            }
        }


        /// <summary>
        /// Node ID
        /// </summary>
        public unsafe OcaBlob Value
        {
            // Passes the address of the Value field inside the native structure to OcaBlob's
            // pointer conversion. KeepAlive(this) keeps this wrapper reachable until that
            // conversion has returned.
            get
            {
                var result = (OcaBlob)(&Native->Value);
                GC.KeepAlive(this);
                return result;
            }
        }


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            // The as-cast yields null for a null argument or an object of another type, so both
            // cases return false without calling ==. Instances of derived classes pass the test.
            var result = null != (obj as OcaNetworkNodeID);

            if(result)
            {
                // Delegates to operator ==, so Equals and == always give the same answer.
                result = this == (OcaNetworkNodeID) obj;
            }

            return result;
        }


        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only Value, while == compares through Module1.OcaNetworkNodeID_Equals; the two must agree for
            // IDs used as dictionary keys.
            return Value.GetHashCode();
        }


        /// <summary>
        /// Writes only the "Value" key that the deserialization constructor reads back. An override
        /// must keep writing that key.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", Value);
        }


        /// <summary>
        /// Returns the native structure wrapped by this object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaNetworkNodeID* op_Implicit()
        {
            // This is null when the object came from the protected parameterless constructor or
            // when Module1.@new returned null.
            return Native;
        }

        /// <summary>
        /// Converts a native OcaNetworkNodeID pointer to OcaNetworkNodeID
        /// </summary>
        public static unsafe explicit operator OcaNetworkNodeID(global::OcaNative.OcaNetworkNodeID* value)
        {
            var result = new OcaNetworkNodeID(value);
            return result;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkNodeID are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool operator == (OcaNetworkNodeID lhs, OcaNetworkNodeID rhs)
        {
            // The default of false covers the case where lhs is non-null and rhs is null.
            var isEqual = false;

            // The casts to object compare references. Comparing lhs with null directly would call
            // this operator again and recurse without end.
            if(null != (object) lhs)
            {
                if(null != (object) rhs)
                {
                    // This line is reached only when both arguments are non-null, so the native
                    // comparison is never given a null wrapper.
                    isEqual = global::OcaNative.Module1.OcaNetworkNodeID_Equals(lhs.Native, rhs.Native);
                }
            }
            else
            {
                // With lhs null, the result depends only on rhs: null == null gives true, and null
                // == x gives false.
                isEqual = (null == (object) rhs);
            }
            // Both operands stay reachable until Module1.OcaNetworkNodeID_Equals has finished
            // reading their structures.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return isEqual;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkNodeID are not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (OcaNetworkNodeID lhs, OcaNetworkNodeID rhs)
        {           
               // Defined as the negation of ==, so the null rules are identical.
               return !(lhs == rhs);
        }


        /// <summary>
        /// op_Implicit, Value and == all read this property rather than m_native, so an override
        /// changes which structure all of them use.
        /// </summary>
        protected virtual unsafe global::OcaNative.OcaNetworkNodeID* Native
        {
            get { return m_native; }
        }

        /// <summary>
        /// Assigned only at the end of a constructor, after Module1.OcaNetworkNodeID_Construct has
        /// returned.
        /// </summary>
        private unsafe global::OcaNative.OcaNetworkNodeID* m_native;

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the finalizer path, where disposing is false, does any work. A call with true
            // returns without doing anything here.
            if(!disposing)
            {
                Finalize_Ns();
            }
        }

        /// <summary>
        /// Runs on the finalizer thread and always takes the disposing == false branch.
        /// </summary>
        ~OcaNetworkNodeID()
        {
            Dispose(false);
        }
    } // partial class OcaNetworkNodeID


        /// <summary>
    /// Defines Address Class
    /// </summary>
    [Serializable]
    public partial class OcaNetworkAddress : ISerializable
    {
        /// <summary>
        /// Same pattern as OcaNetworkNodeID: built in place by Module1.OcaNetworkAddress_Construct from the "Value" entry,
        /// with the allocation freed if that throws.
        /// </summary>
        protected unsafe OcaNetworkAddress(SerializationInfo info, StreamingContext context)
        {
            m_native = null;
            var value = (OcaBlob) info.GetValue("Value", typeof(OcaBlob));
            var this_ptr = (global::OcaNative.OcaNetworkAddress*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkAddress));
            try
            {
                global::OcaNative.OcaNetworkAddress* native_this;
                if(this_ptr != null)
                {
                    native_this = global::OcaNative.Module1.OcaNetworkAddress_Construct(this_ptr, value.op_Implicit());
                }
                else native_this = null;
                // Keeps value reachable until Module1.OcaNetworkAddress_Construct has returned.
                GC.KeepAlive(value);
                m_native = native_this;
            }
            catch
            {
                if(this_ptr != null)
                {
                    global::OcaNative.Module1.delete(this_ptr);
                }
                throw;
            }
        }


        /// <summary>
        /// Leaves m_native null for derived classes that override Native.
        /// </summary>
        protected unsafe OcaNetworkAddress()
        {
            m_native = null;
        }


        public unsafe OcaNetworkAddress(OcaBlob value)
        {
            m_native = null;
            // Throws before allocating, so a null blob costs no native memory.
            if(null == value)
            {
               throw new ArgumentNullException("value");
            }
            try
            {
                var this_ptr = (global::OcaNative.OcaNetworkAddress*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkAddress));
                try
                {
                    global::OcaNative.OcaNetworkAddress* native_this;
                    if(this_ptr != null)
                    {
                        native_this = global::OcaNative.Module1.OcaNetworkAddress_Construct(this_ptr, value.op_Implicit());
                    }
                    else native_this = null;
                    m_native = native_this;
                }
                catch
                {
                    if(this_ptr != null)
                    {
                        global::OcaNative.Module1.delete(this_ptr);
                    }
                    throw;
                }
            }
            finally
            {
                // Runs on success and on failure, keeping value alive across the whole
                // construction.
                GC.KeepAlive(value);
            }
        }


        /// <summary>
        /// Network address
        /// </summary>
        public unsafe OcaBlob Value
        {
            get
            {
                // Converts the address of the embedded Value field. KeepAlive(this) holds this
                // wrapper until that conversion is done.
                var result = (OcaBlob)(&Native->Value);
                GC.KeepAlive(this);
                return result;
            }
        }


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            // Null or non-address arguments give false without calling ==.
            var result = null != (obj as OcaNetworkAddress);

            if(result)
            {
                result = this == (OcaNetworkAddress) obj;
            }

            return result;
        }


        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only Value, while == compares through Module1.OcaNetworkAddress_Equals.
            return Value.GetHashCode();
        }


        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The "Value" key must match the key read by the deserialization constructor.
            info.AddValue("Value", Value);
        }


        /// <summary>
        /// Returns the native structure wrapped by this object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaNetworkAddress* op_Implicit()
        {
            return Native;
        }

        /// <summary>
        /// Converts a native OcaNetworkAddress pointer to OcaNetworkAddress
        /// </summary>
        public static unsafe explicit operator OcaNetworkAddress(global::OcaNative.OcaNetworkAddress* value)
        {
            var result = new OcaNetworkAddress(value);
            return result;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkAddress are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool operator == (OcaNetworkAddress lhs, OcaNetworkAddress rhs)
        {
            var isEqual = false;

            // The casts to object avoid a recursive call into this operator. Two nulls compare
            // equal, and one null compares unequal.
            if(null != (object) lhs)
            {
                if(null != (object) rhs)
                {
                    isEqual = global::OcaNative.Module1.OcaNetworkAddress_Equals(lhs.Native, rhs.Native);
                }
            }
            else
            {
                isEqual = (null == (object) rhs);
            }
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return isEqual;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkAddress are not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (OcaNetworkAddress lhs, OcaNetworkAddress rhs)
        {           
               // Negates ==, so it inherits the same null handling.
               return !(lhs == rhs);
        }


        protected virtual unsafe global::OcaNative.OcaNetworkAddress* Native
        {
            get { return m_native; }
        }

        /// <summary>
        /// Stays null until Module1.OcaNetworkAddress_Construct has returned.
        /// </summary>
        private unsafe global::OcaNative.OcaNetworkAddress* m_native;

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the finalizer path calls Finalize_Na.
            if(!disposing)
            {
                Finalize_Na();
            }
        }

        ~OcaNetworkAddress()
        {
            Dispose(false);
        }
    } // partial class OcaNetworkAddress


        /// <summary>
    /// Defines System Interface ID Class
    /// </summary>
    [Serializable]
    public partial class OcaNetworkSystemInterfaceID : ISerializable
    {
        /// <summary>
        /// Both keys must match GetObjectData. The address is rebuilt as a full OcaNetworkAddress
        /// before its native pointer is passed to Module1.OcaNetworkSystemInterfaceID_Construct.
        /// </summary>
        protected unsafe OcaNetworkSystemInterfaceID(SerializationInfo info, StreamingContext context)
        {
            // Stays null until both fields are built, because the finalizer can still run if this
            // constructor throws.
            m_native = null;
            var systemInterfaceHandle = (OcaBlob) info.GetValue("SystemInterfaceHandle", typeof(OcaBlob));
            var myNetworkAddress = (OcaNetworkAddress) info.GetValue("MyNetworkAddress", typeof(OcaNetworkAddress));
            var this_ptr = (global::OcaNative.OcaNetworkSystemInterfaceID*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkSystemInterfaceID));
            try
            {
                global::OcaNative.OcaNetworkSystemInterfaceID* native_this;
                if(this_ptr != null)
                {
                    // Both source pointers come from fully built wrappers, so the native
                    // constructor reads two existing structures.
                    native_this = global::OcaNative.Module1.OcaNetworkSystemInterfaceID_Construct(this_ptr, systemInterfaceHandle.op_Implicit(), myNetworkAddress.op_Implicit());
                }
                else native_this = null;
                // Both inputs stay reachable until the native constructor has read through their
                // pointers.
                GC.KeepAlive(systemInterfaceHandle);
                GC.KeepAlive(myNetworkAddress);
                m_native = native_this;
            }
            catch
            {
                if(this_ptr != null)
                {
                    global::OcaNative.Module1.delete(this_ptr);
                }
                throw;
            }
        }


        protected unsafe OcaNetworkSystemInterfaceID()
        {
            // Leaves the object without a native structure, for derived classes.
            m_native = null;
        }


        public unsafe OcaNetworkSystemInterfaceID(OcaBlob systemInterfaceHandle, OcaNetworkAddress myNetworkAddress)
        {
            m_native = null;
            // Both arguments are checked before allocation, so a null never reaches Module1.OcaNetworkSystemInterfaceID_Construct
            // and nothing needs freeing.
            if(null == systemInterfaceHandle)
            {
               throw new ArgumentNullException("systemInterfaceHandle");
            }
            if(null == myNetworkAddress)
            {
               throw new ArgumentNullException("myNetworkAddress");
            }
            try
            {
                // Allocation happens only after both null checks have passed.
                var this_ptr = (global::OcaNative.OcaNetworkSystemInterfaceID*) global::OcaNative.Module1.@new((uint) sizeof(global::OcaNative.OcaNetworkSystemInterfaceID));
                try
                {
                    global::OcaNative.OcaNetworkSystemInterfaceID* native_this;
                    if(this_ptr != null)
                    {
                        native_this = global::OcaNative.Module1.OcaNetworkSystemInterfaceID_Construct(this_ptr, systemInterfaceHandle.op_Implicit(), myNetworkAddress.op_Implicit());
                    }
                    else native_this = null;
                    m_native = native_this;
                }
                catch
                {
                    // Frees the raw allocation when construction throws. m_native is still null at
                    // that point.
                    if(this_ptr != null)
                    {
                        global::OcaNative.Module1.delete(this_ptr);
                    }
                    throw;
                }
            }
            finally
            {
                // Runs on every path, covering the time the native constructor uses both pointers.
                GC.KeepAlive(systemInterfaceHandle);
                GC.KeepAlive(myNetworkAddress);
            }
        }


        /// <summary>
        /// Handle used internally by the device
        /// </summary>
        public unsafe OcaBlob SystemInterfaceHandle
        {
            get
            {
                // Converts the address of the embedded handle field through OcaBlob's pointer
                // conversion.
                var result = (OcaBlob)(&Native->SystemInterfaceHandle);
                GC.KeepAlive(this);
                return result;
            }
        }


        /// <summary>
        /// Address used on the system interface for media transfers
        /// </summary>
        public unsafe OcaNetworkAddress MyNetworkAddress
        {
            get
            {
                // The embedded address structure goes through OcaNetworkAddress's explicit pointer
                // operator shown above.
                var result = (OcaNetworkAddress)(&Native->MyNetworkAddress);
                GC.KeepAlive(this);
                return result;
            }
        }


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object obj)
        {
            // Null and foreign types give false. Otherwise the comparison is the native one in ==.
            var result = null != (obj as OcaNetworkSystemInterfaceID);

            if(result)
            {
                result = this == (OcaNetworkSystemInterfaceID) obj;
            }

            return result;
        }


        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the two field hashes with XOR. For example, hashes 6 and 3 give 5, and
            // equal field hashes give 0.
            return SystemInterfaceHandle.GetHashCode() ^ MyNetworkAddress.GetHashCode();
        }


        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These two keys are the ones the deserialization constructor reads back.
            info.AddValue("SystemInterfaceHandle", SystemInterfaceHandle);
            info.AddValue("MyNetworkAddress", MyNetworkAddress);
        }


        /// <summary>
        /// Returns the native structure wrapped by this object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe global::OcaNative.OcaNetworkSystemInterfaceID* op_Implicit()
        {
            return Native;
        }

        /// <summary>
        /// Converts a native OcaNetworkSystemInterfaceID pointer to OcaNetworkSystemInterfaceID
        /// </summary>
        public static unsafe explicit operator OcaNetworkSystemInterfaceID(global::OcaNative.OcaNetworkSystemInterfaceID* value)
        {
            var result = new OcaNetworkSystemInterfaceID(value);
            return result;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkSystemInterfaceID are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool operator == (OcaNetworkSystemInterfaceID lhs, OcaNetworkSystemInterfaceID rhs)
        {
            var isEqual = false;

            // The casts to object compare references without recursing into this operator.
            if(null != (object) lhs)
            {
                if(null != (object) rhs)
                {
                    // Reached only when both are non-null. The comparison of both fields happens
                    // in native code.
                    isEqual = global::OcaNative.Module1.OcaNetworkSystemInterfaceID_Equals(lhs.Native, rhs.Native);
                }
            }
            else
            {
                isEqual = (null == (object) rhs);
            }
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return isEqual;
        }

        /// <summary>
        /// Determines whether the two OcaNetworkSystemInterfaceID are not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (OcaNetworkSystemInterfaceID lhs, OcaNetworkSystemInterfaceID rhs)
        {           
               // Negates ==, so null handling matches it.
               return !(lhs == rhs);
        }


        protected virtual unsafe global::OcaNative.OcaNetworkSystemInterfaceID* Native
        {
            get { return m_native; }
        }

        /// <summary>
        /// Set once, after Module1.OcaNetworkSystemInterfaceID_Construct has succeeded.
        /// </summary>
        private unsafe global::OcaNative.OcaNetworkSystemInterfaceID* m_native;

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the finalizer path calls Finalize_Nm.
            if(!disposing)
            {
                Finalize_Nm();
            }
        }

        /// <summary>
        /// The finalizer always passes false to Dispose.
        /// </summary>
        ~OcaNetworkSystemInterfaceID()
        {
            Dispose(false);
        }
    } // partial class OcaNetworkSystemInterfaceID
} // namespace Network
} // namespace Oca.Occ.DataTypes
