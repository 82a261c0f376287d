/*
 * Managed wrapper for a native pilot-tone detector specification holding a threshold, a frequency
 * and a poll interval. Both constructors convert the three values to a float, a float and a uint
 * and pass them to one native create call. The getters convert each native value back to its
 * managed type. Equality is decided by the native comparison, and the hash and the serialized data
 * use the same three values.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.DataTypes.Worker
{
    [Serializable()]
    public sealed partial class OcaPilotToneDetectorSpec : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Owned native specification; every getter and comparison reads through it.
        /// </summary>
        unsafe private global::OcaNative.OcaPilotToneDetectorSpec* m_native;

        // Dispose method.
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Unlike the sibling wrappers, this calls UnsafeDispose whatever the value of
            // disposing.
            UnsafeDispose();
        }

        #region Serialization Constructor 
        /// <summary>
        /// Restores a spec from the "Threshold", "Frequency" and "PollInterval" entries written by
        /// GetObjectData.
        /// </summary>
        unsafe protected OcaPilotToneDetectorSpec(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            m_native = (global::OcaNative.OcaPilotToneDetectorSpec*)0;

            // All entries are read before the try, so a missing one throws before native
            // allocation.
            OcaDBr threshold = (OcaDBr)info.GetValue("Threshold", typeof(OcaDBr));
            OcaFrequency frequency = (OcaFrequency)info.GetValue("Frequency", typeof(OcaFrequency));
            OcaPeriod pollInterval = (OcaPeriod)info.GetValue("PollInterval", typeof(OcaPeriod));

            try
            {
                // The managed values are converted to plain floats and a uint, so only numbers
                // cross into native code.
                m_native = global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_Create(
                    (float)threshold,
                    (float)frequency,
                    (uint)pollInterval);
            }
            catch
            {
                global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_Dispose(m_native);
                throw;
            }

            // Keeps the threshold object reachable until the native call has finished.
            GC.KeepAlive(threshold);
        }
        #endregion

        #region Constructor 
        /// <summary>
        /// Creates the native spec from managed values; of the three, only threshold is checked for
        /// null.
        /// </summary>
        unsafe public OcaPilotToneDetectorSpec(OcaDBr threshold, OcaFrequency frequency, OcaPeriod pollInterval)
        {
            m_native = (global::OcaNative.OcaPilotToneDetectorSpec*)0;

            // A null threshold is rejected before native allocation, leaving m_native null.
            if (null == threshold)
            {
                throw new ArgumentNullException("threshold");
            }

            try
            {
                // If the native create call throws, the catch block disposes m_native and
                // rethrows.
                m_native = global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_Create(
                    (float)threshold,
                    (float)frequency,
                    (uint)pollInterval);
            }
            catch
            {
                global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_Dispose(m_native);
                throw;
            }

            GC.KeepAlive(threshold);
        }
        #endregion

        #region Explicit Operators
        /// <summary>
        /// Returns the owned native pointer; this wrapper must stay alive while the pointer is
        /// used.
        /// </summary>
        [SpecialName()]
        unsafe public global::OcaNative.OcaPilotToneDetectorSpec* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps an existing native spec pointer in a new managed instance.
        /// </summary>
        unsafe public static explicit operator OcaPilotToneDetectorSpec(global::OcaNative.OcaPilotToneDetectorSpec* value)
        {
            return new OcaPilotToneDetectorSpec(value);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each getter reads its value from native and then keeps this wrapper alive past the
        /// native call.
        /// </summary>
        unsafe public OcaDBr Threshold
        {
            get
            {
                OcaDBr value = (OcaDBr)global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_get_Threshold(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaFrequency Frequency
        {
            get
            {
                OcaFrequency value = (OcaFrequency)global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_get_Frequency(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        unsafe public OcaPeriod PollInterval
        {
            get
            {
                OcaPeriod value = (OcaPeriod)global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_get_PollInterval(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }
        #endregion

        #region Methods

        [return: MarshalAs(UnmanagedType.U1)]
        sealed public override bool Equals(object obj)
        {
            OcaPilotToneDetectorSpec castObj = obj as OcaPilotToneDetectorSpec;

            bool isValid = (null != castObj);

            if (isValid)
            {
                isValid = (this == castObj);
            }

            return isValid;
        }

        /// <summary>
        /// The three getters each make a native call; their hashes are combined with XOR.
        /// </summary>
        sealed public override int GetHashCode()
        {
            OcaFrequency frequency = this.Frequency;
            OcaPeriod pollinterval = this.PollInterval;
            // Because XOR ignores order, this equals XOR-ing all three hashes in any order.
            int nHash = this.Threshold.GetHashCode() ^ pollinterval.GetHashCode();
            return frequency.GetHashCode() ^ nHash;
        }

        /// <summary>
        /// The keys must match the ones the serialization constructor reads.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Threshold", (object)this.Threshold);

            OcaFrequency frequency = this.Frequency;
            info.AddValue("Frequency", (object)frequency);

            OcaPeriod pollInterval = this.PollInterval;
            info.AddValue("PollInterval", (object)pollInterval);
        }
        #endregion

        #region Operators
        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise the native comparison decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public static bool operator ==(OcaPilotToneDetectorSpec lhs, OcaPilotToneDetectorSpec rhs)
        {
            bool areEqual = false;

            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    areEqual = global::OcaNative.NativeMethods.OcaPilotToneDetectorSpec_op_Equal(lhs.m_native, rhs.m_native);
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
        public static bool operator !=(OcaPilotToneDetectorSpec lhs, OcaPilotToneDetectorSpec rhs)
        {
            return !(lhs == rhs);
        }
        #endregion
    }
}
