/*
 * Wraps natively allocated OCA structures in managed classes: a program-content holder and a PTP
 * time value, plus an abstract coding manager base that only exposes static values read from
 * native methods. Each data constructor allocates a fixed-size native block and constructs into
 * it. If construction throws, it frees the block and rethrows. Equality, hashing and serialization
 * go through either a native comparison or managed properties. Serialization writes named values
 * that the protected constructors read back to rebuild the object.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.ControlClasses;
using Oca.Occ.DataTypes.Library;
using Oca.Occ.DataTypes;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// Data Structure of program definition
    /// </summary>
    [Serializable]
    public sealed partial class OcaLibVolData_Program : ISerializable
    {
        /// <summary>
        /// Pointer returned by the native constructor; it stays null if allocation returned null,
        /// and it is what op_Implicit and the equality operator hand to native code.
        /// </summary>
        unsafe private global::OcaNative.OcaLibVolData_Program* m_native;
        
        #region CLR Serialization Support INDIRECT

        /// <exclude/>
        protected unsafe OcaLibVolData_Program(SerializationInfo info,
                                StreamingContext context) : this((OcaBlob)info.GetValue("ProgramContent", typeof(OcaBlob)))
        {
        }

        #endregion

        /// <exclude/>
        public unsafe OcaLibVolData_Program(OcaBlob programContent)
        {
            // Checked before allocating, so a null argument never leaves a native block behind.
            if (null == programContent) throw new ArgumentNullException("programContent");
            // The 32 passed here must match the size given to Delete below, or the free would not
            // mirror the allocation.
            global::OcaNative.OcaLibVolData_Program* memory = (global::OcaNative.OcaLibVolData_Program*)global::OcaNative.NativeMethods.New(32);
            try {
                // The pointer stored is the one ConstructLibVolDataProgram returns, not the raw
                // block; a null block gives a null m_native instead of an exception.
                m_native = null != memory ? (global::OcaNative.OcaLibVolData_Program*)global::OcaNative.NativeMethods.ConstructLibVolDataProgram(memory, programContent.op_Implicit()) : null;
            }
            catch {
                // Frees the block only on failure; `throw;` rethrows with the original stack
                // trace.
                global::OcaNative.NativeMethods.Delete(memory, 32);
                throw ;
            }
            finally {
                // Keeps programContent reachable until the native call has finished with the
                // pointer taken from it.
                GC.KeepAlive(programContent);
            }
        }
        
        /// <exclude/>
        public override sealed bool Equals(object obj) {
            // Routes through operator ==, so Equals and == share the native comparison; a null or
            // foreign-typed argument yields false.
            OcaLibVolData_Program rhs = obj as OcaLibVolData_Program;
            return null != rhs && this == rhs;
        }
        
        /// <exclude/>
        public override sealed int GetHashCode() {
            // The hash comes only from the ProgramContent property, not from the native pointer.
            return ProgramContent.GetHashCode();
        }
        
        #region CLR Serialization Support

        /// <exclude/>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The key must match the one the serialization constructor reads, or deserialization
            // fails.
            info.AddValue("ProgramContent", ProgramContent);
        }
        
        #endregion

        /// <exclude/>
        [SpecialName]
        public unsafe global::OcaNative.OcaLibVolData_Program* op_Implicit() {
            // Returns the owned pointer itself, so the wrapper must stay alive while the pointer
            // is used.
            return m_native;
        }
        
        /// <exclude/>
        public unsafe static explicit operator OcaLibVolData_Program(global::OcaNative.OcaLibVolData_Program* value) {
            return new OcaLibVolData_Program(value);
        }
        
        /// <exclude/>
        public unsafe static bool operator ==(OcaLibVolData_Program lhs, OcaLibVolData_Program rhs) {
            // Both null gives true, exactly one null gives false, and two non-null objects are
            // compared natively; casting to object avoids calling this operator again.
            bool ret = false;
            if (null != (object)lhs) {
                if (null != (object)rhs) ret = global::OcaNative.NativeMethods.LibVolDataProgramEquals(lhs.m_native, rhs.m_native);
            }
            else ret = null == (object)rhs ? true : ret;
            // Keeps both wrappers alive until the native comparison has returned.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return ret;
        }
        
        /// <exclude/>
        public static bool operator !=(OcaLibVolData_Program lhs, OcaLibVolData_Program rhs) { return !(lhs == rhs); }
        
        #region Disposable Pattern

        [HandleProcessCorruptedStateExceptions]
        /// <exclude/>
        protected void Dispose(bool disposing) {
            if (!disposing) {
                ReleaseNative();
            }
        }
        #endregion
    }            
}

namespace Oca.Occ.ControlClasses.Managers
{
    using Oca.Occ.DataTypes.Framework;
    /// <summary>
    /// CodingManager controlclass, derived from OcaManager and inherits the Initialize behavior. Sets the ONo by default and forgets about any other ones.
    /// </summary>
    public abstract class OcaCodingManager : OcaManager {
        /// <summary>
        /// Object id of singleton
        /// </summary>
        public static OcaONo ObjectNumber { 
            get {
                // Read from native code on every access and converted by OcaONo's explicit
                // conversion.
                return (OcaONo)global::OcaNative.NativeMethods.CodingManagerObjectNumber;
            }
        }
        
        /// <summary>
        /// DATATYPE: The base descriptor for an OcaCodingManager
        /// </summary>
        public static unsafe OcaPropertyDescriptor AvailableEncodingSchemesPropertyDescriptor { 
            get {
                // Each read calls the native getter and converts the result through
                // OcaPropertyDescriptor's explicit conversion.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetAvailableEncodingSchemesPropertyDescriptor();
            }
        }
            
        /// <summary>
        /// DATATYPE: The base descriptor for an OcaCodingManager
        /// </summary>
        public static unsafe OcaPropertyDescriptor AvailableDecodingSchemesPropertyDescriptor { 
            get {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetAvailableDecodingSchemesPropertyDescriptor();
            }
        }
            
        /// <summary>
        /// Can only be instantiated by derived classes
        /// </summary>
        protected OcaCodingManager() {
        }
    }
}

namespace Oca.Occ.DataTypes.Clocking
{
    /// <summary>
    /// A structure which contains enough information to specify time information using PTP. 
    /// </summary>
    [Serializable]
    public sealed partial class OcaTimePTP : ISerializable
    {
        /// <summary>
        /// Same ownership rule as the program wrapper: the constructed native pointer, or null if
        /// allocation returned null.
        /// </summary>
        unsafe private global::OcaNative.OcaTimePTP* m_native;
        
        #region CLR Serialization Support INDIRECT

        /// <exclude/>
        protected unsafe OcaTimePTP(SerializationInfo info,
                                StreamingContext context) : this((OcaBoolean)info.GetValue("Negative", typeof(OcaBoolean)), (OcaPTPSeconds)info.GetValue("Seconds", typeof(OcaPTPSeconds)), (OcaUint32)info.GetValue("NanoSeconds", typeof(OcaUint32)))
        {
        }

        #endregion

        /// <exclude/>
        public unsafe OcaTimePTP(DateTime dateTime)
        {
            m_native = null;
            // The year check uses the UTC form, but native code receives local components; for
            // example, local 1970-01-01 00:30 at UTC+1 is 1969-12-31 23:30 UTC and is rejected.
            DateTime localTime = dateTime.ToLocalTime();
            DateTime utcTime = localTime.ToUniversalTime();
            if (utcTime.Year < 1970) throw new ArgumentOutOfRangeException("dateTime", string.Format(CultureInfo.InvariantCulture, "Year should be {0} or later", 1970));
            // 40 matches the Delete size below and the declared size of the native OcaTimePTP
            // struct.
            global::OcaNative.OcaTimePTP* memory = (global::OcaNative.OcaTimePTP*)global::OcaNative.NativeMethods.New(40);
            try {
                // Milliseconds are scaled to nanoseconds, so 250 ms becomes 250000000; the largest
                // value, 999000000, fits in uint, and finer ticks are dropped.
                m_native = null != memory ? global::OcaNative.NativeMethods.ConstructTimePTP(memory, (ushort)localTime.Year, (byte)localTime.Month, (byte)localTime.Day, (byte)localTime.Hour, (byte)localTime.Minute, (byte)localTime.Second, (uint)(localTime.Millisecond * 1000000)) : null;
            }
            catch {
                // Releases the block only when native construction throws, then rethrows
                // unchanged.
                global::OcaNative.NativeMethods.Delete(memory, 40);
                throw ;
            }
        }
        
        /// <exclude/>
        public unsafe OcaTimePTP(OcaBoolean negative, OcaPTPSeconds seconds, OcaUint32 nanoSeconds)
        {
            // Only seconds is null-checked, because its native pointer is taken; the other two
            // arguments are converted by explicit casts.
            if (null == seconds) throw new ArgumentNullException("seconds");
            global::OcaNative.OcaTimePTP* memory = (global::OcaNative.OcaTimePTP*)global::OcaNative.NativeMethods.New(40);
            try {
                m_native = null != memory ? global::OcaNative.NativeMethods.ConstructTimePTP(memory, (bool)negative, seconds.op_Implicit(), (uint)nanoSeconds) : null;
            }
            catch {
                global::OcaNative.NativeMethods.Delete(memory, 40);
                throw ;
            }
            finally {
                // Keeps seconds alive until the native constructor no longer needs its pointer.
                GC.KeepAlive(seconds);
            }
        }
        
        /// <summary>
        /// Get the Utc DateTime for a PTP timestamp
        ///
        /// Computed from the local time.
        /// </summary>
        public DateTime DateTimeUtc {
            get {
                // UTC is derived from the local value, so it always goes through the local-time
                // conversion first.
                DateTime local = DateTimeLocal;
                return local.ToUniversalTime();
            }
        }
        
        /// <summary>
        /// Add two times together
        /// </summary>
        public unsafe void Add(OcaTimePTP value)
        {
            if (null == value) throw new ArgumentNullException("value");
            // This object's pointer is passed first and nothing is returned, so the sum is kept in
            // this instance.
            global::OcaNative.NativeMethods.AddTimePTP(m_native, value.m_native);
        }
        
        /// <summary>
        /// Subtract one time from another
        /// </summary>
        public unsafe void Subtract(OcaTimePTP value)
        {
            if (null == value) throw new ArgumentNullException("value");
            // Like Add, the result is kept in this object's native structure.
            global::OcaNative.NativeMethods.SubtractTimePTP(m_native, value.m_native);
        }
        
        /// <exclude/>
        public override sealed bool Equals(object obj) {
            OcaTimePTP rhs = obj as OcaTimePTP;
            return null != rhs && this == rhs;
        }
        
        /// <exclude/>
        public override sealed int GetHashCode() {
            // XORs the hashes of the three serialized fields, so it agrees with the values that
            // GetObjectData writes.
            return (Negative.GetHashCode() ^ ((Seconds.GetHashCode() ^ NanoSeconds.GetHashCode())));
        }
        
        #region CLR Serialization Support

        /// <exclude/>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // These three keys must match those the serialization constructor reads.
            info.AddValue("Negative", Negative);
            info.AddValue("Seconds", Seconds);
            info.AddValue("NanoSeconds", NanoSeconds);
        }
        
        #endregion

        /// <exclude/>
        [SpecialName]
        public unsafe global::OcaNative.OcaTimePTP* op_Implicit() {
            return m_native;
        }
        
        /// <exclude/>
        public unsafe static explicit operator OcaTimePTP(global::OcaNative.OcaTimePTP* value) {
            return new OcaTimePTP(value);
        }
        
        /// <exclude/>
        public unsafe static bool operator ==(OcaTimePTP lhs, OcaTimePTP rhs) {
            // Null handling matches the program wrapper: two nulls are equal, and a single null is
            // unequal.
            bool ret = false;
            if (null != (object)lhs) {
                if (null != (object)rhs) ret = global::OcaNative.NativeMethods.TimePTPEquals(lhs.m_native, rhs.m_native);
            }
            else ret = null == (object)rhs ? true : ret;
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return ret;
        }
        
        /// <exclude/>
        public static bool operator !=(OcaTimePTP lhs, OcaTimePTP rhs) { return !(lhs == rhs); }
        
        #region Disposable Pattern

        [HandleProcessCorruptedStateExceptions]
        /// <exclude/>
        protected void Dispose(bool disposing) {
            if (!disposing) {
                ReleaseNative();
            }
        }
        #endregion
    }            
}
