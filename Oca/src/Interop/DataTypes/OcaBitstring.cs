/*
 * Wraps a native bitstring object in a managed, serializable type. Both public constructors reject
 * a null array and pass the bit count and bytes to CreateNative. The deserializing constructor
 * does the same with values read back under the keys "NrBits" and "Bitstring". Reads go through
 * m_native, either at fixed byte offsets or through Module1 exports. Equality is decided by the
 * native comparison. The accessors that touch native memory end with GC.KeepAlive so the wrapper
 * cannot be finalized mid-call.
 */
using System;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes
{
    [Serializable]
    public sealed partial class OcaBitstring : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Every property, the indexer and the operators dereference this pointer, so it must hold
        /// a native object before any member is used.
        /// </summary>
        private unsafe global::OcaNative.OcaBitstring* m_native;
    
        protected unsafe OcaBitstring(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base()
        {
            this.m_native = null;
            OcaUint8[] bitstring;
            // These keys must match the ones GetObjectData writes, because GetValue throws when a
            // named value is missing.
            OcaUint16 nrBits = (OcaUint16)(info.GetValue("NrBits", typeof(OcaUint16)));
            bitstring = (OcaUint8[])(info.GetValue("Bitstring", typeof(OcaUint8[])));
            CreateNative(nrBits, bitstring);
            return;
        }
        
        public unsafe OcaBitstring(OcaUint16 nrBits, OcaUint8[] bitstring) : base()
        {
            this.m_native = null;
            // Null is rejected before CreateNative, so no native object is built from a missing
            // array.
            if (null == (object)bitstring)
            {
                throw (new System.ArgumentNullException("bitstring"));
            }
            CreateNative(nrBits, bitstring);
            return;
        }
        
        /// <summary>
        /// Same checks as the OcaUint8[] overload, but plain bytes go to the byte[] overload of
        /// CreateNative.
        /// </summary>
        public unsafe OcaBitstring(OcaUint16 nrBits, byte[] bitstring) : base()
        {
            this.m_native = null;
            if (null == (object)bitstring)
            {
                throw (new System.ArgumentNullException("bitstring"));
            }
            CreateNative(nrBits, bitstring);
            return;
        }
      
        public unsafe OcaUint16 NrBits
        {
            get
            {
                // Reads the ushort four bytes into the native object directly instead of calling
                // an export.
                OcaUint16 nrBits = (OcaUint16)(*(ushort*)((nint)m_native + 4L));
                System.GC.KeepAlive(this);
                return nrBits;
            }
        }
        public unsafe OcaUint16 NrBytes
        {
            get
            {
                // Comes from the native export rather than a field; GetBitstring and GetHashCode
                // use it as the number of bytes to read.
                OcaUint16 nrBytes = (OcaUint16)(global::OcaNative.Module1.OcaBitstring_GetNrBytes(m_native));
                System.GC.KeepAlive(this);
                return nrBytes;
            }
        }
        /// <summary>
        /// No range check against NrBits is made here; the bit number goes straight to the native
        /// GetBit or SetBit.
        /// </summary>
        public unsafe bool this[OcaUint16 bitNr]
        {
            get
            {
                bool bit = global::OcaNative.Module1.OcaBitstring_GetBit(m_native, (ushort)bitNr);
                System.GC.KeepAlive(this);
                return bit;
            }
            set
            {
                global::OcaNative.Module1.OcaBitstring_SetBit(m_native, (ushort)bitNr, value);
                System.GC.KeepAlive(this);
            }
        }
        
        public unsafe OcaUint8[] GetBitstring()
        {
            // Takes the int at byte offset 8 of the native object and uses it as the address of
            // the bytes to copy.
            int nativeBytes = *(int*)((nint)m_native + 8L);
            OcaUint32 byteCount = (OcaUint32)(System.UInt32)((ushort)NrBytes);
            // Copies NrBytes bytes from that address through NativeByteArrayCopier.
            OcaUint8[] bytes = NativeByteArrayCopier.Copy((byte*)nativeBytes, byteCount);
            System.GC.KeepAlive(this);
            return bytes;
        }
        public sealed override bool Equals(object obj)
        {
            // A null or non-bitstring argument is unequal; otherwise the == operator decides
            // through the native comparison.
            OcaBitstring other = obj as OcaBitstring;
            bool isEqual = null != (object)other;
            if (isEqual)
            {
                isEqual = (this == other);
            }
            return isEqual;
        }
        public sealed override int GetHashCode()
        {
            // XORs the NrBits hash with at most the first 10 bytes, which bounds the cost on long
            // strings; with NrBytes 3 all three bytes are mixed, and with NrBytes 25 only bytes 0
            // to 9 count.
            int hash = NrBits.GetHashCode();
            OcaUint8[] bytes = GetBitstring();
            int count = System.Math.Min(10, (int)(ushort)NrBytes);
            for (int index = 0; index < count; index++)
            {
                hash ^= bytes[index].GetHashCode();
            }
            return hash;
        }
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Writes the two keys that the deserializing constructor reads back.
            OcaUint16 nrBits = NrBits;
            info.AddValue("NrBits", nrBits);
            info.AddValue("Bitstring", GetBitstring());
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe global::OcaNative.OcaBitstring* op_Implicit()
        {
            return m_native;
        }
        public static unsafe explicit operator OcaBitstring(global::OcaNative.OcaBitstring* value)
        {
            // Wraps an existing native pointer through a constructor that takes that pointer.
            return new OcaBitstring(value);
        }
        /// <summary>
        /// Two nulls compare equal and one null compares unequal. Two non-null instances are
        /// compared by the native Equals on their pointers, not by reference.
        /// </summary>
        public static unsafe bool operator ==(OcaBitstring lhs, OcaBitstring rhs)
        {
            bool result = false;
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    result = global::OcaNative.Module1.OcaBitstring_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                result = (null == (object)rhs);
            }
            System.GC.KeepAlive(lhs);
            System.GC.KeepAlive(rhs);
            return result;
        }
        public static bool operator !=(OcaBitstring lhs, OcaBitstring rhs)
        {
            return !(lhs == rhs);
        }
    
        /// <summary>
        /// Releases the native object only when disposing is false; a true argument does nothing
        /// here.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected void Dispose(bool disposing)
        {
            if (!(disposing)) 
            {
                this.ReleaseNative();
            }
            return;
        }
    }
}
