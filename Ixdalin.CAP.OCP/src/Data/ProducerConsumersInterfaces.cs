namespace Ixdalin.CAP.OCP.Data {
    using global::Ixdalin.CAP.OCP.Messages;
    using global::Ixdalin.CAP.OCP.Managers;
    
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyID.
    /// </summary>
    public partial class OcpPropertyID {
        
        private unsafe global::OcaNative.OcpPropertyID* m_native;
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="object">the object to compare with</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            global::System.Boolean result;
            // The `as` cast yields null for null or for a foreign type, so Equals returns false in
            // those cases without reaching the operator. A derived instance passes the cast.
            global::Ixdalin.CAP.OCP.Data.OcpPropertyID instance = @object as global::Ixdalin.CAP.OCP.Data.OcpPropertyID;
            result = ((object)null != ((object)instance));
            if (result) {
                result = this == instance;
            }
            global::System.GC.KeepAlive(@object);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe static bool operator ==(global::Ixdalin.CAP.OCP.Data.OcpPropertyID lhs, global::Ixdalin.CAP.OCP.Data.OcpPropertyID rhs) {
            global::System.Boolean result = false;
            // Null rules: two nulls compare equal, and exactly one null compares unequal. Casting
            // to object keeps this check from calling this operator again.
            if (null != (object)lhs) {
                if (null != (object)rhs) {
                    // Equality is decided by the native comparison of the two wrapped pointers,
                    // not by reference identity.
                    result = global::OcaNative.Module1.OcpPropertyID_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else {
                result = (null == (object)rhs);
            }
            // These calls keep both wrappers reachable until the native call has returned, so
            // their native objects cannot be released by finalization during the comparison.
            global::System.GC.KeepAlive(lhs);
            global::System.GC.KeepAlive(rhs);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for inequality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> false, if the objects are equal; otherwise true. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(global::Ixdalin.CAP.OCP.Data.OcpPropertyID lhs, global::Ixdalin.CAP.OCP.Data.OcpPropertyID rhs) {
            // Inequality is defined as the negation of ==, so it shares the same null rules and
            // the same native comparison.
            return !(lhs == rhs);
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyID* op_Implicit() {
            return this.m_native;
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true this method returns at once. ReleaseNative is reached only on
            // the false path.
            if ((disposing == true)) {
                return;
            }
            this.ReleaseNative();
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPeriodicSubscription.
    /// </summary>
    public partial class OcpPeriodicSubscription {
        
        private unsafe global::OcaNative.OcpPeriodicSubscription* m_native;
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="object">the object to compare with</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            global::System.Boolean result;
            // The `as` cast yields null for null or for a foreign type, so Equals returns false
            // without reaching the operator.
            global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription instance = @object as global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription;
            result = ((object)null != ((object)instance));
            if (result) {
                result = this == instance;
            }
            global::System.GC.KeepAlive(@object);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe static bool operator ==(global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription lhs, global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription rhs) {
            global::System.Boolean result = false;
            // Null rules: two nulls compare equal, and exactly one null compares unequal. Casting
            // to object keeps this check from calling this operator again.
            if (null != (object)lhs) {
                if (null != (object)rhs) {
                    // Equality is decided by the native comparison of the two wrapped pointers,
                    // not by reference identity.
                    result = global::OcaNative.Module1.OcpPeriodicSubscription_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else {
                result = (null == (object)rhs);
            }
            // These calls keep both wrappers reachable until the native call has returned.
            global::System.GC.KeepAlive(lhs);
            global::System.GC.KeepAlive(rhs);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for inequality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> false, if the objects are equal; otherwise true. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription lhs, global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription rhs) {
            // Inequality is defined as the negation of ==, keeping the two operators consistent.
            return !(lhs == rhs);
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPeriodicSubscription* op_Implicit() {
            return this.m_native;
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true this method returns at once. ReleaseNative is reached only on
            // the false path.
            if ((disposing == true)) {
                return;
            }
            this.ReleaseNative();
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyChangedEventData.
    /// </summary>
    public class OcpPropertyChangedEventData : global::Ixdalin.CAP.OCP.Data.OcpEventData {
        
        /// <summary>
        /// This is the constructor of the C# representation for a native managed parameter.
        /// </summary>
        /// <param name="native">the native object this C# interface will be associated with</param>
        protected unsafe OcpPropertyChangedEventData(global::OcaNative.OcpPropertyChangedEventData* native) : 
                base(((global::OcaNative.OcpEventData*)(native))) {
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyChangedEventData* op_Implicit() {
            // The pointer comes from the base class and is cast down. It is only as valid as the
            // object the base was constructed with.
            return ((global::OcaNative.OcpPropertyChangedEventData*)(this.Native));
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens here. On the false path the base is always
            // called with false, through the finally block.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                // The finally block ensures the base release runs even if something added to the
                // try block throws.
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyChangedBoolEventData.
    /// </summary>
    public class OcpPropertyChangedBoolEventData : global::Ixdalin.CAP.OCP.Data.OcpPropertyChangedEventData {
        
        /// <summary>
        /// constructor for OcpPropertyChangedBoolEventData
        /// </summary>
        public unsafe OcpPropertyChangedBoolEventData() : 
                base(((global::OcaNative.OcpPropertyChangedEventData*)(null))) {
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyChangedBoolEventData* op_Implicit() {
            return ((global::OcaNative.OcpPropertyChangedBoolEventData*)(this.Native));
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens here. On the false path the base Dispose(false)
            // always runs.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyChangedUInt8EventData.
    /// </summary>
    public class OcpPropertyChangedUInt8EventData : global::Ixdalin.CAP.OCP.Data.OcpPropertyChangedEventData {
        
        /// <summary>
        /// constructor for OcpPropertyChangedUInt8EventData
        /// </summary>
        public unsafe OcpPropertyChangedUInt8EventData() : 
                base(((global::OcaNative.OcpPropertyChangedEventData*)(null))) {
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyChangedUInt8EventData* op_Implicit() {
            return ((global::OcaNative.OcpPropertyChangedUInt8EventData*)(this.Native));
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens here. On the false path the base Dispose(false)
            // always runs.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyChangedUInt32EventData.
    /// </summary>
    public class OcpPropertyChangedUInt32EventData : global::Ixdalin.CAP.OCP.Data.OcpPropertyChangedEventData {
        
        /// <summary>
        /// constructor for OcpPropertyChangedUInt32EventData
        /// </summary>
        public unsafe OcpPropertyChangedUInt32EventData() : 
                base(((global::OcaNative.OcpPropertyChangedEventData*)(null))) {
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyChangedUInt32EventData* op_Implicit() {
            return ((global::OcaNative.OcpPropertyChangedUInt32EventData*)(this.Native));
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens here. On the false path the base Dispose(false)
            // always runs.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpPropertyChangedStringEventData.
    /// </summary>
    public class OcpPropertyChangedStringEventData : global::Ixdalin.CAP.OCP.Data.OcpPropertyChangedEventData {
        
        /// <summary>
        /// constructor for OcpPropertyChangedStringEventData
        /// </summary>
        public unsafe OcpPropertyChangedStringEventData() : 
                base(((global::OcaNative.OcpPropertyChangedEventData*)(null))) {
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpPropertyChangedStringEventData* op_Implicit() {
            return ((global::OcaNative.OcpPropertyChangedStringEventData*)(this.Native));
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens here. On the false path the base Dispose(false)
            // always runs.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpSubscription.
    /// </summary>
    public partial class OcpSubscription {
        
        private unsafe global::OcaNative.OcpSubscription* m_native;
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="object">the object to compare with</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            global::System.Boolean result;
            // The `as` cast yields null for null or for a foreign type, so Equals returns false
            // without reaching the operator.
            global::Ixdalin.CAP.OCP.Data.OcpSubscription instance = @object as global::Ixdalin.CAP.OCP.Data.OcpSubscription;
            result = ((object)null != ((object)instance));
            if (result) {
                result = this == instance;
            }
            global::System.GC.KeepAlive(@object);
            return result;
        }
        
        /// <summary>
        /// This method returns the hash code for use in hashed data structures. The method is necessary
        /// to search for existing items in the hashed collections.
        /// </summary>
        /// <returns>a hash code integer value</returns>
        public override int GetHashCode() {
            // The hash combines the same three members, Event, SubscriberMethodID and
            // SubscriberONo, by XOR. XOR ignores order and cancels equal values: component hashes
            // 5, 5 and 3 give 5 ^ 5 ^ 3 = 3.
            global::Ixdalin.CAP.OCP.Data.OcpONo OcpONoScratch1 = this.SubscriberONo;
            // Two objects that compare equal must yield the same hash here for hashed collections
            // to find them. The hash reads only these three members, while equality is decided
            // natively through m_native.
            global::System.Int32 result = (this.Event.GetHashCode() ^ this.SubscriberMethodID.GetHashCode());
            return (OcpONoScratch1.GetHashCode() ^ result);
        }
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe static bool operator ==(global::Ixdalin.CAP.OCP.Data.OcpSubscription lhs, global::Ixdalin.CAP.OCP.Data.OcpSubscription rhs) {
            // Null rules: two nulls compare equal, and exactly one null compares unequal. Casting
            // to object avoids calling this operator again on the null checks.
            global::System.Boolean result = false;
            if (null != (object)lhs) {
                if (null != (object)rhs) {
                    // Both sides are non-null at this point. The native comparison receives the
                    // two wrapped pointers and decides equality from them.
                    result = global::OcaNative.Module1.OcpSubscription_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else {
                result = (null == (object)rhs);
            }
            // These calls keep both wrappers reachable until the native comparison has returned.
            // This prevents a finalizer from releasing the native objects while they are still
            // being read.
            global::System.GC.KeepAlive(lhs);
            global::System.GC.KeepAlive(rhs);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for inequality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> false, if the objects are equal; otherwise true. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(global::Ixdalin.CAP.OCP.Data.OcpSubscription lhs, global::Ixdalin.CAP.OCP.Data.OcpSubscription rhs) {
            // Inequality is defined as the negation of ==, keeping the two operators consistent.
            return !(lhs == rhs);
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpSubscription* op_Implicit() {
            return this.m_native;
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true this method returns at once. ReleaseNative is reached only on
            // the false path.
            if ((disposing == true)) {
                return;
            }
            this.ReleaseNative();
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpVersion.
    /// </summary>
    public partial class OcpVersion {
        
        private unsafe global::OcaNative.OcpVersion* m_native;
        
        /// <summary>
        /// This method parses the version string and creates
        /// a new OcpVersion instance out of it.
        /// </summary>
        /// <param name="component">the component this version belongs to</param>
        /// <param name="s">the version string</param>
        /// <returns>a new OcpVersion object</returns>
        public static global::Ixdalin.CAP.OCP.Data.OcpVersion Parse(global::Ixdalin.CAP.OCP.Data.OcpComponent component, string s) {
            // A null string is rejected here with ArgumentNullException, before Split is reached,
            // so TryParse can catch that case and report false.
            if (((string)(null)) == (s)) {
                throw new global::System.ArgumentNullException("s");
            }
            global::System.String[] tokens = s.Split(new global::System.Char[] {
                        '.'});
            if ((((int)(3)) != (tokens.Length))) {
                throw new global::System.FormatException();
            }
            // Each part is parsed with the invariant culture, so the result does not depend on the
            // thread's culture. A part such as "-1" or "4294967296" is outside the UInt32 range
            // and throws OverflowException; a part such as "a" throws FormatException.
            global::System.UInt32 major = global::System.UInt32.Parse(tokens[0], global::System.Globalization.CultureInfo.InvariantCulture);
            global::System.UInt32 minor = global::System.UInt32.Parse(tokens[1], global::System.Globalization.CultureInfo.InvariantCulture);
            global::System.UInt32 bugfix = global::System.UInt32.Parse(tokens[2], global::System.Globalization.CultureInfo.InvariantCulture);
            global::System.GC.KeepAlive(s);
            // The component is handed through unchanged; no check on it is made here.
            return new global::Ixdalin.CAP.OCP.Data.OcpVersion(component, major, minor, bugfix);
        }
        
        /// <summary>
        /// This method parses the version string and creates
        /// a new OcpVersion instance out of it.
        /// </summary>
        /// <param name="component">the component this version belongs to</param>
        /// <param name="s">the version string</param>
        /// <param name="result">the OcpVersion object to which the information should be stored to</param>
        /// <returns>true if an OcpVersion object could be created, false else</returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool TryParse(global::Ixdalin.CAP.OCP.Data.OcpComponent component, string s, out global::Ixdalin.CAP.OCP.Data.OcpVersion result) {
            // This stays false unless Parse returns normally, so any caught exception leads to a
            // false return with result set to null.
            global::System.Boolean returnScratch19 = false;
            // The out parameter is set before the try block, so it holds null on every failing
            // path, including exceptions that are not caught below.
            result = null;
            try {
                result = global::Ixdalin.CAP.OCP.Data.OcpVersion.Parse(component, s);
                returnScratch19 = true;
            }
            catch (global::System.ArgumentNullException ) {
                result = null;
            }
            catch (global::System.FormatException ) {
                result = null;
            }
            catch (global::System.OverflowException ) {
                result = null;
            }
            return returnScratch19;
        }
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="object">the object to compare with</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            global::System.Boolean result;
            // The `as` cast yields null for null or for a foreign type, so Equals returns false
            // without reaching the operator.
            global::Ixdalin.CAP.OCP.Data.OcpVersion instance = @object as global::Ixdalin.CAP.OCP.Data.OcpVersion;
            result = ((object)null != ((object)instance));
            if (result) {
                result = this == instance;
            }
            global::System.GC.KeepAlive(@object);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for equality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> true, if the objects are equal; otherwise false. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe static bool operator ==(global::Ixdalin.CAP.OCP.Data.OcpVersion lhs, global::Ixdalin.CAP.OCP.Data.OcpVersion rhs) {
            global::System.Boolean result = false;
            // Null rules: two nulls compare equal, and exactly one null compares unequal. Casting
            // to object keeps this check from calling this operator again.
            if (null != (object)lhs) {
                if (null != (object)rhs) {
                    // Equality is decided natively from the two pointers. Two separately parsed
                    // versions can therefore compare equal.
                    result = global::OcaNative.Module1.OcpVersion_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else {
                result = (null == (object)rhs);
            }
            // These calls keep both wrappers reachable until the native call has returned.
            global::System.GC.KeepAlive(lhs);
            global::System.GC.KeepAlive(rhs);
            return result;
        }
        
        /// <summary>
        /// This method checks two objects for inequality.
        /// </summary>
        /// <param name="lhs">the object on the left hand side to compare</param>
        /// <param name="rhs">the object on the right hand side to compare</param>
        /// <returns> false, if the objects are equal; otherwise true. </returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(global::Ixdalin.CAP.OCP.Data.OcpVersion lhs, global::Ixdalin.CAP.OCP.Data.OcpVersion rhs) {
            // Inequality is defined as the negation of ==, keeping the two operators consistent.
            return !(lhs == rhs);
        }
        
        /// <summary>
        /// This method returns the native object the C# interface resides on.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        [global::System.Runtime.CompilerServices.SpecialName()]
        internal unsafe global::OcaNative.OcpVersion* op_Implicit() {
            return this.m_native;
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true this method returns at once. ReleaseNative is reached only on
            // the false path.
            if ((disposing == true)) {
                return;
            }
            this.ReleaseNative();
        }
    }
}
namespace Ixdalin.CAP.OCP.Managers {
    using global::Ixdalin.CAP.OCP.Messages;
    using global::Ixdalin.CAP.OCP.Data;
    using global::System.Text;
    
    
    /// <summary>
    /// This is the abstract base class for all manager which are derived from OcpManager.
    /// </summary>
    public abstract class OcpManager : global::Ixdalin.CAP.OCP.Data.OcpRoot {
        
        /// the version of this class
        public static byte ClassVersion {
            get {
                return global::OcaNative.Module1.OcpManager_GetClassVersion();
            }
        }
        
        /// <summary>
        /// This is the default constructor of all OcpManager derived classes.
        /// </summary>
        protected OcpManager() {
        }
        
        /// <summary>
        /// Releases managed resources; the base manager holds none.
        /// </summary>
        private void ReleaseManaged() {
        }
        
        /// <summary>
        /// Releases native resources; the base manager holds none.
        /// </summary>
        private void ReleaseNative() {
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // On the true path only managed release runs, then base.Dispose(true) runs through
            // finally. The return inside try does not skip the finally block.
            if ((disposing == true)) {
                try {
                    this.ReleaseManaged();
                    return;
                }
                finally {
                    base.Dispose(true);
                }
            }
            // On the false path native release runs first, and base.Dispose(false) follows even if
            // that release throws.
            try {
                this.ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpDeviceManager.
    /// <para>
    ///    The device manager is responsible for administrating the device resources.
    /// </para>
    /// </summary>
    public class OcpDeviceManager : global::Ixdalin.CAP.OCP.Managers.OcpManager {
        
        private static global::Ixdalin.CAP.OCP.Managers.OcpDeviceManager m_singleton = null;
        
        /// <summary>
        /// Get the singleton instance of the OcpDeviceManager.
        /// </summary>
        public static global::Ixdalin.CAP.OCP.Managers.OcpDeviceManager Instance {
            get {
                // The instance is created on the first read and reused on later reads. No lock is
                // taken here around the check and the assignment.
                if ((null == m_singleton)) {
                    m_singleton = new global::Ixdalin.CAP.OCP.Managers.OcpDeviceManager();
                }
                return m_singleton;
            }
        }
        
        /// the version of this class
        public static byte ClassVersion {
            get {
                return global::OcaNative.Module1.OcpDeviceManager_GetClassVersion();
            }
        }
        
        /// the object number of the singleton OcpDeviceManager.
        public static global::Ixdalin.CAP.OCP.Data.OcpONo ObjectNumber {
            get {
                // The device manager is fixed at object number 1. The other managers shown use 3,
                // 4 and 5.
                return ((global::Ixdalin.CAP.OCP.Data.OcpONo)(1L));
            }
        }
        
        /// <summary>
        /// Lets the consumer set the device state to 'Enabled' or 'Disabled'.
        /// </summary>
        /// <param name="enabled">'Enabled' or 'Disabled'</param>
        /// <returns>success or failure</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus SetEnabled([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool enabled) {
            // Every call goes to the native object returned by the same accessor that
            // GetNativeObject uses. The native status is cast directly to OcpStatus.
            global::Ixdalin.CAP.OCP.Data.OcpStatus result = ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(global::OcaNative.Module1.OcpDeviceManager_SetEnabled(global::OcaNative.Module1.OcpDeviceManager_GetInstance(), enabled)));
            return result;
        }
        
        /// <summary>
        /// Clear the device's reset cause.
        /// </summary>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus ClearResetCause() {
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(global::OcaNative.Module1.OcpDeviceManager_ClearResetCause(global::OcaNative.Module1.OcpDeviceManager_GetInstance())));
        }
        
        /// <summary>
        /// Set the device's "Error State.".
        /// </summary>
        /// <param name="error">indicating the error state</param>
        public unsafe void SetErrorState([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool error) {
            global::OcaNative.Module1.OcpDeviceManager_SetErrorState(global::OcaNative.Module1.OcpDeviceManager_GetInstance(), error);
        }
        
        /// <summary>
        /// Enumeration defining the device's operational state.
        /// </summary>
        public enum OperationalState : byte {
            
            /// the device is fully initialized and available.
            Operational = 0,
            
            /// the device is currently booting and/or resetting.
            Initializing = 1,
            
            /// device firmware update is in progress.
            Updating = 2,
        }
        
        /// <summary>
        /// Set the device's "Operational State".
        /// </summary>
        /// <param name="state">indicating the device's OperationalState</param>
        public unsafe void SetOperationalState(global::Ixdalin.CAP.OCP.Managers.OcpDeviceManager.OperationalState state) {
            global::OcaNative.Module1.OcpDeviceManager_SetOperationalState(global::OcaNative.Module1.OcpDeviceManager_GetInstance(), ((global::OcaNative.OcpDeviceManager.OperationalState)(state)));
        }
        
        /// <summary>
        /// Let the Device reset.
        /// </summary>
        public unsafe void ResetDevice() {
            global::OcaNative.Module1.OcpDeviceManager_ResetDevice(global::OcaNative.Module1.OcpDeviceManager_GetInstance());
        }
        
        /// <summary>
        /// Reregister the registered OcpServices at the given IBonjourServices.
        /// </summary>
        /// <returns>success or failure</returns>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool ReregisterServices() {
            global::System.Boolean result = global::OcaNative.Module1.OcpDeviceManager_ReregisterServices(global::OcaNative.Module1.OcpDeviceManager_GetInstance());
            return result;
        }
        
        /// <summary>
        /// This is the default constructor.
        /// </summary>
        protected OcpDeviceManager() {
        }
        
        /// <summary>
        /// Releases the native device manager.
        /// </summary>
        private void ReleaseNative() {
            global::OcaNative.Module1.OcpDeviceManager_ReleaseInstance();
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if ((disposing == true)) {
                try {
                    // Clearing the field makes the next Instance read create a new manager. The
                    // native release call follows on this path, and base.Dispose(true) runs
                    // through finally.
                    m_singleton = null;
                    global::OcaNative.Module1.OcpDeviceManager_ReleaseInstance();
                    return;
                }
                finally {
                    base.Dispose(true);
                }
            }
            // On the false path the same native release runs through ReleaseNative, followed by
            // base.Dispose(false).
            try {
                this.ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// This method returns the wrapped native OcpDeviceManager object.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        internal override unsafe global::OcaNative.OcpRoot* GetNativeObject() {
            // This wrapper holds no pointer field. The native object is fetched from the static
            // accessor on each call.
            return ((global::OcaNative.OcpRoot*)(global::OcaNative.Module1.OcpDeviceManager_GetInstance()));
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpFirmwareManager.
    /// <para>
    ///    The firmware manager is responsible for system firmware updates.
    /// </para>
    /// </summary>
    public class OcpFirmwareManager : global::Ixdalin.CAP.OCP.Managers.OcpManager {
        
        private static global::Ixdalin.CAP.OCP.Managers.OcpFirmwareManager m_singleton = null;
        
        /// <summary>
        /// Get the singleton instance of the OcpFirmwareManager.
        /// </summary>
        public static global::Ixdalin.CAP.OCP.Managers.OcpFirmwareManager Instance {
            get {
                // The instance is created on the first read and reused on later reads. No lock is
                // taken around the check and the assignment.
                if ((null == m_singleton)) {
                    m_singleton = new global::Ixdalin.CAP.OCP.Managers.OcpFirmwareManager();
                }
                return m_singleton;
            }
        }
        
        /// the version of this class
        public static byte ClassVersion {
            get {
                return global::OcaNative.Module1.OcpFirmwareManager_GetClassVersion();
            }
        }
        
        /// the object number of the singleton OcpFirmwareManager.
        public static global::Ixdalin.CAP.OCP.Data.OcpONo ObjectNumber {
            get {
                // The firmware manager is fixed at object number 3.
                return ((global::Ixdalin.CAP.OCP.Data.OcpONo)(3L));
            }
        }
        
        /// <summary>
        /// Indicate the beginning of a host processor flash image update operation.
        /// </summary>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus BeginHostProcessorImageUpdate() {
            // BeginHostProcessorImageUpdate, VerifyHostProcessorImage and
            // EndHostProcessorImageUpdate all act on the same native object. Their order is up to
            // the caller and is not enforced here.
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(global::OcaNative.Module1.OcpFirmwareManager_BeginHostProcessorImageUpdate(global::OcaNative.Module1.OcpFirmwareManager_GetInstance())));
        }
        
        /// <summary>
        /// Verify the checksum of the indicated update image.
        /// Called when transfer completed.
        /// </summary>
        /// <param name="crc">the checksum recorded in the OCP update file</param>
        /// <returns>verification status</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus VerifyHostProcessorImage(uint crc) {
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(global::OcaNative.Module1.OcpFirmwareManager_VerifyHostProcessorImage(global::OcaNative.Module1.OcpFirmwareManager_GetInstance(), crc)));
        }
        
        /// <summary>
        /// Inform the device that all update areas have been transfered.
        /// The device might have a cleanup or prepare to reboot.
        /// </summary>
        public unsafe void EndHostProcessorImageUpdate() {
            global::OcaNative.Module1.OcpFirmwareManager_EndHostProcessorImageUpdate(global::OcaNative.Module1.OcpFirmwareManager_GetInstance());
        }
        
        /// <summary>
        /// This is the default constructor.
        /// </summary>
        protected OcpFirmwareManager() {
        }
        
        /// <summary>
        /// Releases the native firmware manager.
        /// </summary>
        private void ReleaseNative() {
            global::OcaNative.Module1.OcpFirmwareManager_ReleaseInstance();
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if ((disposing == true)) {
                try {
                    // Clearing the field makes the next Instance read create a new manager. The
                    // native release call follows, and base.Dispose(true) runs through finally.
                    m_singleton = null;
                    global::OcaNative.Module1.OcpFirmwareManager_ReleaseInstance();
                    return;
                }
                finally {
                    base.Dispose(true);
                }
            }
            try {
                this.ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// This method returns the wrapped native OcpFirmwareManager object.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        internal override unsafe global::OcaNative.OcpRoot* GetNativeObject() {
            return ((global::OcaNative.OcpRoot*)(global::OcaNative.Module1.OcpFirmwareManager_GetInstance()));
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpObjectListManager.
    /// <para>
    ///    The object list manager manages all objects that are known on this device.
    /// </para>
    /// </summary>
    public class OcpObjectListManager : global::Ixdalin.CAP.OCP.Managers.OcpManager {
        
        private static global::Ixdalin.CAP.OCP.Managers.OcpObjectListManager m_singleton = null;
        
        /// <summary>
        /// Get the singleton instance of the OcpObjectListManager.
        /// </summary>
        public static global::Ixdalin.CAP.OCP.Managers.OcpObjectListManager Instance {
            get {
                // The instance is created on the first read and reused on later reads. No lock is
                // taken around the check and the assignment.
                if ((null == m_singleton)) {
                    m_singleton = new global::Ixdalin.CAP.OCP.Managers.OcpObjectListManager();
                }
                return m_singleton;
            }
        }
        
        /// the version of this class
        public static byte ClassVersion {
            get {
                return global::OcaNative.Module1.OcpObjectListManager_GetClassVersion();
            }
        }
        
        /// the object number of the singleton OcpObjectListManager.
        public static global::Ixdalin.CAP.OCP.Data.OcpONo ObjectNumber {
            get {
                // The object list manager is fixed at object number 4.
                return ((global::Ixdalin.CAP.OCP.Data.OcpONo)(4L));
            }
        }
        
        /// <summary>
        /// Add an object to the object list.
        /// </summary>
        /// <param name="object">the object to add</param>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool AddObject(global::Ixdalin.CAP.OCP.Data.OcpRoot @object) {
            // The object's native pointer is passed to the native call. KeepAlive then holds the
            // wrapper until that call has returned. A null object fails when GetNativeObject is
            // called on it.
            global::System.Boolean result = global::OcaNative.Module1.OcpObjectListManager_AddObject(global::OcaNative.Module1.OcpObjectListManager_GetInstance(), @object.GetNativeObject());
            global::System.GC.KeepAlive(@object);
            return result;
        }
        
        /// <summary>
        /// Remove an object from the object list.
        /// </summary>
        /// <param name="oNo">the object to remove</param>
        public unsafe void RemoveObject(global::Ixdalin.CAP.OCP.Data.OcpONo oNo) {
            // The object number is converted to its native form through its op_Implicit member.
            global::OcaNative.Module1.OcpObjectListManager_RemoveObject(global::OcaNative.Module1.OcpObjectListManager_GetInstance(), oNo.op_Implicit());
        }
        
        /// <summary>
        /// This is the default constructor.
        /// </summary>
        protected OcpObjectListManager() {
        }
        
        /// <summary>
        /// Releases the native object list manager.
        /// </summary>
        private void ReleaseNative() {
            global::OcaNative.Module1.OcpObjectListManager_ReleaseInstance();
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if ((disposing == true)) {
                try {
                    // Clearing the field makes the next Instance read create a new manager. The
                    // native release call follows, and base.Dispose(true) runs through finally.
                    m_singleton = null;
                    global::OcaNative.Module1.OcpObjectListManager_ReleaseInstance();
                    return;
                }
                finally {
                    base.Dispose(true);
                }
            }
            try {
                this.ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// This method returns the wrapped native OcpObjectListManager object.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        internal override unsafe global::OcaNative.OcpRoot* GetNativeObject() {
            return ((global::OcaNative.OcpRoot*)(global::OcaNative.Module1.OcpObjectListManager_GetInstance()));
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpSubscriptionManager.
    /// <para>
    ///    The subscription manager administrates client subscriptions to events.
    /// </para>
    /// </summary>
    public class OcpSubscriptionManager : global::Ixdalin.CAP.OCP.Managers.OcpManager {
        
        private static global::Ixdalin.CAP.OCP.Managers.OcpSubscriptionManager m_singleton = null;
        
        /// <summary>
        /// Get the singleton instance of the OcpSubscriptionManager.
        /// </summary>
        public static global::Ixdalin.CAP.OCP.Managers.OcpSubscriptionManager Instance {
            get {
                // The instance is created on the first read and reused on later reads. No lock is
                // taken around the check and the assignment.
                if ((null == m_singleton)) {
                    m_singleton = new global::Ixdalin.CAP.OCP.Managers.OcpSubscriptionManager();
                }
                return m_singleton;
            }
        }
        
        /// the version of this class
        public static byte ClassVersion {
            get {
                return global::OcaNative.Module1.OcpSubscriptionManager_GetClassVersion();
            }
        }
        
        /// the object number of the singleton OcpSubscriptionManager.
        public static global::Ixdalin.CAP.OCP.Data.OcpONo ObjectNumber {
            get {
                // The subscription manager is fixed at object number 5.
                return ((global::Ixdalin.CAP.OCP.Data.OcpONo)(5L));
            }
        }
        
        /// <summary>
        /// Add a subscription for a given event into the local event supplier's
        /// subscription list.
        /// </summary>
        /// <param name="sessionID">the client's session sessionID</param>
        /// <param name="subscription">client-side object performing the actual subscription</param>
        /// <returns>status (OcpStatus.Ok, OcpStatus.AlreadyExists, OcpStatus.OutOfMemory)</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus AddSubscription(global::Ixdalin.CAP.OCP.Data.SessionID sessionID, global::Ixdalin.CAP.OCP.Data.OcpSubscription subscription) {
            // The subscription's native pointer is read before the call. KeepAlive afterwards
            // keeps its wrapper reachable until the native call has returned. The session ID is
            // converted to its native form first.
            global::OcaNative.OcpStatus result = global::OcaNative.Module1.OcpSubscriptionManager_AddSubscription(global::OcaNative.Module1.OcpSubscriptionManager_GetInstance(), sessionID.op_Implicit(), subscription.op_Implicit());
            global::System.GC.KeepAlive(subscription);
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(result));
        }
        
        /// <summary>
        /// Removes a subscription for a given event from the local event supplier's
        /// subscription list.
        /// </summary>
        /// <param name="sessionID">the client's session sessionID</param>
        /// <param name="subscription">client-side object performing the actual subscription</param>
        /// <returns>status (OcpStatus.Ok, OcpStatus.OutOfMemory)</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus RemoveSubscription(global::Ixdalin.CAP.OCP.Data.SessionID sessionID, global::Ixdalin.CAP.OCP.Data.OcpSubscription subscription) {
            // This mirrors AddSubscription: the same session and subscription conversion, with
            // KeepAlive after the native call.
            global::OcaNative.OcpStatus result = global::OcaNative.Module1.OcpSubscriptionManager_RemoveSubscription(global::OcaNative.Module1.OcpSubscriptionManager_GetInstance(), sessionID.op_Implicit(), subscription.op_Implicit());
            global::System.GC.KeepAlive(subscription);
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(result));
        }
        
        /// <summary>
        /// Add a periodic subscription for a given event.
        /// </summary>
        /// <param name="sessionID">the client's session id</param>
        /// <param name="subscription">client-side object performing the periodic subscription</param>
        /// <returns>OcpStatus.Ok or failure</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus AddPeriodicSubscription(global::Ixdalin.CAP.OCP.Data.SessionID sessionID, global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription subscription) {
            // The periodic subscription is passed as a native pointer, and KeepAlive holds its
            // wrapper until the call completes.
            global::OcaNative.OcpStatus result = global::OcaNative.Module1.OcpSubscriptionManager_AddPeriodicSubscription(global::OcaNative.Module1.OcpSubscriptionManager_GetInstance(), sessionID.op_Implicit(), subscription.op_Implicit());
            global::System.GC.KeepAlive(subscription);
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(result));
        }
        
        /// <summary>
        /// Remove a periodic subscription for a given event.
        /// </summary>
        /// <param name="subscription">client-side object performing the periodic subscription</param>
        /// <returns>OcpStatus.Ok or failure</returns>
        public unsafe global::Ixdalin.CAP.OCP.Data.OcpStatus RemovePeriodicSubscription(global::Ixdalin.CAP.OCP.Data.OcpPeriodicSubscription subscription) {
            // Unlike the other removal method, this one takes no session ID; only the subscription
            // is passed.
            global::OcaNative.OcpStatus result = global::OcaNative.Module1.OcpSubscriptionManager_RemovePeriodicSubscription(global::OcaNative.Module1.OcpSubscriptionManager_GetInstance(), subscription.op_Implicit());
            global::System.GC.KeepAlive(subscription);
            return ((global::Ixdalin.CAP.OCP.Data.OcpStatus)(result));
        }
        
        /// <summary>
        /// This is the default constructor.
        /// </summary>
        protected OcpSubscriptionManager() {
        }
        
        /// <summary>
        /// Releases the native subscription manager.
        /// </summary>
        private void ReleaseNative() {
            global::OcaNative.Module1.OcpSubscriptionManager_ReleaseInstance();
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if ((disposing == true)) {
                try {
                    // Clearing the field makes the next Instance read create a new manager. The
                    // native release call follows, and base.Dispose(true) runs through finally.
                    m_singleton = null;
                    global::OcaNative.Module1.OcpSubscriptionManager_ReleaseInstance();
                    return;
                }
                finally {
                    base.Dispose(true);
                }
            }
            try {
                this.ReleaseNative();
            }
            finally {
                base.Dispose(false);
            }
        }
        
        /// <summary>
        /// This method returns the wrapped native OcpSubscriptionManager object.
        /// </summary>
        /// <returns>the native counterpart object</returns>
        internal override unsafe global::OcaNative.OcpRoot* GetNativeObject() {
            return ((global::OcaNative.OcpRoot*)(global::OcaNative.Module1.OcpSubscriptionManager_GetInstance()));
        }
    }
}
namespace Ixdalin.CAP.OCP.Messages {
    using global::Ixdalin.CAP.OCP.Data;
    
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageGeneral.
    /// </summary>
    public partial class OcpMessageGeneral {
        
        private unsafe global::OcaNative.OcpMessageGeneral* m_native;
        
        /// message sync value since the minor OCP version 4
        public static byte MESSAGE_SYNC_VALUE {
            get {
                return global::OcaNative.Module1.OcpMessageGeneral_MessageSyncValue;
            }
        }
        
        /// <summary>
        /// This enumeration defines the different OCP message types.
        /// </summary>
        public enum OcpMessageType : byte {
            
            /// no response required and no response expected
            Command = 0,
            
            /// response required and response expected
            CommandResponseRequired = 1,
            
            /// client answers the server (no more response)
            Notification = 2,
            
            /// server answers the client
            Response = 3,
            
            /// no response required and no response expected from server
            KeepAlive = 4,
        }
        
        /// <summary>
        /// This is the constructor of the C# representation for a native managed parameter.
        /// </summary>
        /// <param name="native">the native object this C# interface will be associated with</param>
        protected unsafe OcpMessageGeneral(global::OcaNative.OcpMessageGeneral* native) {
            // The wrapper stores the given pointer as it is. The pointer may be null.
            this.m_native = native;
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true this method returns at once. ReleaseNative is reached only on
            // the false path.
            if ((disposing == true)) {
                return;
            }
            this.ReleaseNative();
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageCommand.
    /// </summary>
    public partial class OcpMessageCommand : global::Ixdalin.CAP.OCP.Messages.OcpMessageGeneral {
        
        private unsafe global::OcaNative.OcpMessageCommand* m_native;
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override unsafe void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path this class's own pointer is
            // set to null before the base releases.
            if ((disposing == true)) {
                return;
            }
            try {
                // Zeroing this field affects only this class's copy of the pointer. The base keeps
                // its own m_native for ReleaseNative.
                this.m_native = ((global::OcaNative.OcpMessageCommand*)(0L));
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageCommandWithoutResponse.
    /// </summary>
    public class OcpMessageCommandWithoutResponse : global::Ixdalin.CAP.OCP.Messages.OcpMessageCommand {
        
        /// <summary>
        /// This is the constructor of the C# representation for a native managed parameter.
        /// </summary>
        /// <param name="native">the native object this C# interface will be associated with</param>
        internal unsafe OcpMessageCommandWithoutResponse(global::OcaNative.OcpMessageCommandWithoutResponse* native) : 
                base(((global::OcaNative.OcpMessageCommand*)(native))) {
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path the base Dispose(false)
            // always runs through finally.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageCommandWithResponse.
    /// </summary>
    public class OcpMessageCommandWithResponse : global::Ixdalin.CAP.OCP.Messages.OcpMessageCommand {
        
        /// <summary>
        /// This is the constructor of the C# representation for a native managed parameter.
        /// </summary>
        /// <param name="native">the native object this C# interface will be associated with</param>
        internal unsafe OcpMessageCommandWithResponse(global::OcaNative.OcpMessageCommandWithResponse* native) : 
                base(((global::OcaNative.OcpMessageCommand*)(native))) {
        }
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path the base Dispose(false)
            // always runs through finally.
            if ((disposing == true)) {
                return;
            }
            try {
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageKeepAlive.
    /// </summary>
    public partial class OcpMessageKeepAlive : global::Ixdalin.CAP.OCP.Messages.OcpMessageGeneral {
        
        private unsafe global::OcaNative.OcpMessageKeepAlive* m_native;
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override unsafe void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path this class's pointer is set
            // to null, then the base releases.
            if ((disposing == true)) {
                return;
            }
            try {
                this.m_native = ((global::OcaNative.OcpMessageKeepAlive*)(0L));
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageNotification.
    /// </summary>
    public partial class OcpMessageNotification : global::Ixdalin.CAP.OCP.Messages.OcpMessageGeneral {
        
        private unsafe global::OcaNative.OcpMessageNotification* m_native;
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override unsafe void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path this class's pointer is set
            // to null, then the base releases.
            if ((disposing == true)) {
                return;
            }
            try {
                this.m_native = ((global::OcaNative.OcpMessageNotification*)(0L));
            }
            finally {
                base.Dispose(false);
            }
        }
    }
    
    /// <summary>
    /// This class represents a native managed parameter of native type OcpMessageResponse.
    /// </summary>
    public partial class OcpMessageResponse : global::Ixdalin.CAP.OCP.Messages.OcpMessageGeneral {
        
        private unsafe global::OcaNative.OcpMessageResponse* m_native;
        
        /// <summary>
        /// This method is part of the IDisposable interface and has to be called
        /// in order to release the underlying native resources.
        /// </summary>
        /// <param name="disposing">indicates whether method is called from user side or from garbage collector</param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override unsafe void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            // With disposing true nothing happens. On the false path this class's pointer is set
            // to null, then the base releases.
            if ((disposing == true)) {
                return;
            }
            try {
                this.m_native = ((global::OcaNative.OcpMessageResponse*)(0L));
            }
            finally {
                base.Dispose(false);
            }
        }
    }
}
