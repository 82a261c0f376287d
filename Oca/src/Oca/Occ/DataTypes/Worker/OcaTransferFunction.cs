/*
 * Managed view of a native transfer function made of frequency, amplitude and phase lists. The
 * three getters rebuild a ReadOnlyCollection from native memory on every access. Equality is
 * decided by a native comparison behind the overloaded == operator, and Equals and != both
 * delegate to it. Serialization writes the three lists under fixed keys, and the serialization
 * constructor reads them back into the managed list fields. The raw native pointer can be taken
 * out with op_Implicit or wrapped with the explicit conversion.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// Copy from OCACommon.h
    /// <code>
    /// struct OcaTransferFunction
    /// {
    ///     OcaList&lt;OcaFrequency> Frequency;
    ///     OcaList&lt;OcaFloat32> Amplitude;
    ///     OcaList&lt;OcaFloat32> Phase;
    /// };
    /// </code>
    /// </summary>
    [Serializable]
    public sealed partial class OcaTransferFunction : ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// This pointer backs every getter and the native equality check; it is zero after
        /// deserialization.
        /// </summary>
        unsafe global::OcaNative.OcaTransferFunction* m_native;
        /// <summary>
        /// These three collections are filled only by the deserialization constructor; the getters
        /// read from native memory instead.
        /// </summary>
        ReadOnlyCollection<OcaFrequency> m_frequency;
        ReadOnlyCollection<OcaFloat32> m_amplitude;
        ReadOnlyCollection<OcaFloat32> m_phase;

        protected unsafe OcaTransferFunction (SerializationInfo info, StreamingContext context)
        {
            // All four fields are cleared first, so the object has a defined state before info is
            // read.
            m_native = (global::OcaNative.OcaTransferFunction*)0;
            m_frequency = (ReadOnlyCollection<OcaFrequency>)null;
            m_amplitude = (ReadOnlyCollection<OcaFloat32>)null;
            m_phase = (ReadOnlyCollection<OcaFloat32>)null;
            // The keys "Frequency", "Amplitude" and "Phase" must match those written in
            // GetObjectData, or GetValue will not find them.
            m_frequency = (ReadOnlyCollection<OcaFrequency>)(info.GetValue("Frequency", typeof(ReadOnlyCollection<OcaFrequency>)));
            m_amplitude = (ReadOnlyCollection<OcaFloat32>)(info.GetValue("Amplitude", typeof(ReadOnlyCollection<OcaFloat32>)));
            m_phase = (ReadOnlyCollection<OcaFloat32>)(info.GetValue("Phase", typeof(ReadOnlyCollection<OcaFloat32>)));
        }

        /// <summary>
        /// Gets the Frequency
        /// </summary>
        /// <value>The OcaList&lt;OcaFrequency&gt; </value>
        public unsafe ReadOnlyCollection<OcaFrequency> Frequency
        {
            get
            {
                // The lists sit at byte offsets 4, 20 and 36 from m_native, 16 bytes apart, in the
                // order Frequency, Amplitude, Phase; these offsets must follow the native layout.
                ReadOnlyCollection<OcaFrequency> returnValue = OcaList_OcaFrequency.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)m_native + 4));
                GC.KeepAlive((object)this);
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the Amplitude
        /// </summary>
        /// <value>The OcaList&lt;OcaFloat32&gt; </value>
        public unsafe ReadOnlyCollection<OcaFloat32> Amplitude
        {
            get
            {
                // Amplitude and Phase use the generic float converter, while Frequency uses its
                // own converter.
                ReadOnlyCollection<OcaFloat32> returnValue = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)m_native + 20));
                GC.KeepAlive((object)this);
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the Phase
        /// </summary>
        /// <value>The OcaList&lt;OcaFloat32&gt; </value>
        public unsafe ReadOnlyCollection<OcaFloat32> Phase
        {
            get
            {
                // A new collection is built on each access, so repeated reads return distinct
                // objects with equal contents.
                ReadOnlyCollection<OcaFloat32> returnValue = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)m_native + 36));
                GC.KeepAlive((object)this);
                return returnValue;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool Equals (object obj)
        {
            OcaTransferFunction other = obj as OcaTransferFunction;
            // The as-cast gives null for a null or differently typed argument, and the overloaded
            // != then yields false without a native call.
            bool hr = (OcaTransferFunction)null != other;
            if (hr)
            {
                // Both sides are known to be non-null here, so == goes straight to the native
                // comparison.
                hr = this == other;
            }
            return hr;
        }

        /// <summary>
        /// XOR of the three list lengths. Each property access converts the lists from native
        /// memory again, so the lists themselves are new objects on every call.
        /// </summary>
        public sealed override int GetHashCode ()
        {
            // For counts 3, 3 and 2 the hash is (3 ^ 3) ^ 2 = 2; with three equal counts of 3 it
            // is 0 ^ 3 = 3.
            int hr = this.Frequency.Count ^ this.Amplitude.Count;
            return this.Phase.Count ^ hr;
        }

        public void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            // Each value is the freshly converted collection returned by the property getter.
            info.AddValue("Frequency", (object)this.Frequency);
            info.AddValue("Amplitude", (object)this.Amplitude);
            info.AddValue("Phase", (object)this.Phase);
        }

        /// <summary>
        /// This returns the raw pointer with no KeepAlive, so the caller must keep this object
        /// reachable while the pointer is in use.
        /// </summary>
        public unsafe global::OcaNative.OcaTransferFunction* op_Implicit ()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaTransferFunction (global::OcaNative.OcaTransferFunction* value)
        {
            // Each conversion makes a new managed wrapper around the given pointer.
            return new OcaTransferFunction(value);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool operator == (OcaTransferFunction lhs, OcaTransferFunction rhs)
        {
            bool hr = false;
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    // Even when lhs and rhs are the same reference, the result comes from the
                    // native comparison and not from a reference check.
                    hr = global::OcaNative.NativeMethods.OcaTransferFunction_Equals(lhs.m_native, rhs.m_native);
                }
            }
            else
            {
                // Two nulls compare equal, and a null left side with a non-null right side
                // compares unequal.
                hr = null == (object)rhs;
            }
            // Both operands are kept reachable until the native comparison has read their
            // pointers.
            GC.KeepAlive((object)lhs);
            GC.KeepAlive((object)rhs);
            return hr;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator != (OcaTransferFunction lhs, OcaTransferFunction rhs)
        {
            // The result is defined as the exact negation of ==, so the null rules and the native
            // comparison carry over unchanged.
            return !(lhs == rhs);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose ([param: MarshalAs(UnmanagedType.U1)]
 bool disposing)
        {
            // Native memory is freed only when disposing is false; a call with true does nothing
            // here.
            if (!disposing)
            {
                FreeNative();
            }
        }
    }
}
