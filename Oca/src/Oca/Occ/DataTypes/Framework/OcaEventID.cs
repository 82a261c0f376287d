namespace Oca.Occ.DataTypes.Framework
{
    #region using

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using Oca.Occ.DataTypes;

    #endregion using

    /// <summary>
    /// A class for handling event identifiers.
    /// </summary>
    [Serializable]
    public sealed partial class OcaEventID : ISerializable
    {
        #region Instance variables

        /// <summary>A pointer to the native type.</summary>
        private unsafe global::OcaNative.OcaEventID* m_native;

        #endregion Instance variables

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Oca.Occ.DataTypes.Framework.OcaEventID"/> class.
        /// </summary>
        /// <param name="info">
        /// Provides the information needed to serialize or deserialize an object.
        /// </param>
        /// <param name="context">
        /// Describes the source and destination of a given serialized stream.
        /// </param>
        protected unsafe OcaEventID(SerializationInfo info, StreamingContext context)
        {
            // m_native is assigned only at the end, so a throw while reading the values or
            // creating the native object leaves it null.
            m_native = null;

            // These keys must match the names written in GetObjectData, or deserialization fails.
            OcaUint16 unDefLevel = (OcaUint16)info.GetValue("DefLevel", typeof(OcaUint16));
            OcaUint16 unEventIndex = (OcaUint16)info.GetValue("EventIndex", typeof(OcaUint16));

            // This raw allocation is owned by this method until creation completes; the finally
            // block frees it if create throws.
            global::OcaNative.OcaEventID* newOcaEventId = (global::OcaNative.OcaEventID*)global::OcaNative.NativeMethods.OCALIB_new(8u);
            global::OcaNative.OcaEventID* createdOcaEventId;
            bool bCreated = false;
            try
            {
                // If the allocation returned null, the create call is skipped and the instance
                // ends up holding a null native pointer.
                if (newOcaEventId != null)
                {
                    createdOcaEventId = global::OcaNative.NativeMethods.OCALIB_OcaEventID_create_method1(newOcaEventId, (ushort)unDefLevel, (ushort)unEventIndex);
                }
                else
                {
                    createdOcaEventId = null;
                }
                // Reached only when create returned without throwing; from here the pointer passes
                // to m_native instead of being deleted.
                bCreated = true;
            }
            finally
            {
                if (!bCreated)
                {
                    global::OcaNative.NativeMethods.OCALIB_delete(newOcaEventId);
                }
            } //try-finally

            m_native = createdOcaEventId;
        }

        #region Properties

        /// <summary>
        /// Gets the def level index.
        /// </summary>
        public unsafe OcaUint16 DefLevel
        {
            // GC.KeepAlive stops this instance from being finalized, and its native memory
            // released, while the field is still being read.
            get
            {
                OcaUint16 tmp = (OcaUint16)(m_native->m_defLevel);
                GC.KeepAlive(this);
                return tmp;
            }
        }

        /// <summary>
        /// Gets the event index.
        /// </summary>
        public unsafe OcaUint16 EventIndex
        {
            get
            {
                OcaUint16 tmp = (OcaUint16)(m_native->m_eventIndex);
                GC.KeepAlive(this);
                return tmp;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Retrieves a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// true if obj is an instance of Object and equals the value of this instance; otherwise, false.
        /// </returns>
        public sealed override bool Equals(Object obj)
        {
            // Non-OcaEventID objects and null are unequal; otherwise equality is decided by
            // operator ==, which compares the native values.
            OcaEventID rhs = obj as OcaEventID;
            bool retval = (null != rhs);
            if (retval)
            {
                retval = (this == rhs);
            }

            return retval;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public sealed override int GetHashCode()
        {
            // Both reads go through the properties, so this instance stays alive during each
            // native access.
            OcaUint16 defLevel = DefLevel;
            OcaUint16 eventIndex = EventIndex;
            return eventIndex.GetHashCode() ^ defLevel.GetHashCode();
        }

        #endregion Methods

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The names written here are the keys the deserialization constructor reads back.
            OcaUint16 defLevel = DefLevel;
            info.AddValue("DefLevel", (object)defLevel);

            OcaUint16 eventIndex = EventIndex;
            info.AddValue("EventIndex", (object)eventIndex);
        }

        #endregion ISerializable Members

        /// <summary>
        /// Performs implicit conversion from  <see cref="T:Oca.Occ.DataTypes.Framework.OcaEventID"/> to
        /// the native event identifier.
        /// </summary>
        /// <returns>The result of the conversion.</returns>
        public unsafe global::OcaNative.OcaEventID* op_Implicit()
        {
            // Returns the owned pointer itself, so the caller must keep this instance alive while
            // using it, as SetRate does with GC.KeepAlive.
            return m_native;
        }

        /// <summary>
        ///  Performs explicit conversion from
        /// the native event identifier to
        /// <see cref="T:Oca.Occ.DataTypes.Framework.OcaEventID"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The result of the conversion.</returns>
        public static unsafe explicit operator OcaEventID(global::OcaNative.OcaEventID* value)
        {
            return new OcaEventID(value);
        }

        #region Operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>The result of the operator.</returns>
        public static unsafe bool operator ==(OcaEventID lhs, OcaEventID rhs)
        {
            // Two null references are equal and one null is unequal to a non-null; the native
            // comparison runs only when both are set.
            bool retval = false;
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    retval = global::OcaNative.NativeMethods.OCALIB_equal(lhs.m_native, rhs.m_native);
                }
            }
            else if (null == (object)rhs)
            {
                retval = true;
            }

            // Keeps both operands from being finalized until the native comparison has returned.
            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);
            return retval;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(OcaEventID lhs, OcaEventID rhs)
        {
            return !(lhs == rhs);
        }

        #endregion Operators

        #region Cleanup

        /// <summary>
        /// Releases the native instance when called from finalization.
        /// </summary>
        /// <param name="disposing">true when called from Dispose; false when called from finalization.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native memory is released here only on the finalization path, when disposing is
            // false.
            if (!disposing)
            {
                ReleaseNative();
            }
        }

        #endregion Cleanup
    }
}
