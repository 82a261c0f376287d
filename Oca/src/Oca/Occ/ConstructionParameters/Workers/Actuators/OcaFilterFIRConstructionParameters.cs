/*
 * Exposes the length and sample-rate bounds of a native FIR-filter construction-parameter
 * structure as managed properties. Each property accesses its native field in place through
 * m_native, reached via the Native override. Lengths are converted through UInt32 and sample rates
 * through float. GetObjectData saves the native values read through the properties, and
 * OnDeserialization writes the four m_ fields into native memory after the base restore. When
 * disposing is false, Dispose finalizes the native side and then calls the base Finalize.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable]
    public partial class OcaFilterFIRConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Predefined Properties

        /// <summary>
        /// Backing pointer for all four properties. It must point to a valid FIR structure before
        /// use, because no access path tests it for null.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterFIRConstructionParameters* m_native;

        /// <summary>
        /// Values that OnDeserialization copies into the native structure. Property setters write
        /// to native memory and leave these fields unchanged.
        /// </summary>
        private OcaUint32 m_minLength;
        private OcaUint32 m_maxLength;
        private OcaFrequency m_minSampleRate;
        private OcaFrequency m_maxSampleRate;
       
        /// <summary>
        /// The setter stores the value as UInt32 and the getter wraps it back in OcaUint32. A
        /// length of zero is stored as given, since no range is checked here.
        /// </summary>
        unsafe public OcaUint32 MinLength
        {
            get
            {
                // Native is cast from the root pointer type to the FIR structure before the field
                // is read.
                OcaUint32 veValue = (OcaUint32)((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minLength;
                // Keeps this object reachable until the read completes, so it cannot be finalized
                // while the pointer is in use.
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minLength = (UInt32)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same UInt32 in-place access over maxLength, with no check that it is at least MinLength.
        /// </summary>
        unsafe public OcaUint32 MaxLength
        {
            get
            {
                OcaUint32 veValue = (OcaUint32)((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxLength;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxLength = (UInt32)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Sample-rate bounds are converted to float on write and read back as OcaFrequency.
        /// </summary>
        unsafe public OcaFrequency MinSampleRate
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minSampleRate;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minSampleRate = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same float in-place access over maxSampleRate, with no ordering against MinSampleRate.
        /// </summary>
        unsafe public OcaFrequency MaxSampleRate
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxSampleRate;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxSampleRate = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

       
        /// <summary>
        /// Adds the base class's entries first and then the four bounds under their property names.
        /// Reading through the properties saves the live native values: after MaxLength is set, the
        /// "MaxLength" entry holds the new value while m_maxLength is unchanged.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
  
            OcaUint32 eMinLength = MinLength;
            info.AddValue("MinLength", eMinLength);
            OcaUint32 eMaxLength = MaxLength;
            info.AddValue("MaxLength", eMaxLength);
            OcaFrequency eMinSampleRate = MinSampleRate;
            info.AddValue("MinSampleRate", eMinSampleRate);
            OcaFrequency eMaxSampleRate = MaxSampleRate;
            info.AddValue("MaxSampleRate", eMaxSampleRate);
        }

        
        /// <summary>
        /// Restores the base class first, then copies the four m_ fields into native memory with
        /// the same conversions as the setters. Every write is followed by a KeepAlive, and
        /// m_native must already be valid.
        /// </summary>
        unsafe public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
 
            OcaUint32 eMinLength = m_minLength;
            ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minLength = (UInt32)eMinLength;
            GC.KeepAlive(this);
            OcaUint32 eMaxLength = m_maxLength;
            ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxLength = (UInt32)eMaxLength;
            GC.KeepAlive(this);
            OcaFrequency eMinSampleRate = m_minSampleRate;
            ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->minSampleRate = (float)eMinSampleRate;
            GC.KeepAlive(this);
            OcaFrequency eMaxSampleRate = m_maxSampleRate;
            ((global::OcaNative.OcaFilterFIRConstructionParameters*)Native)->maxSampleRate = (float)eMaxSampleRate;
            GC.KeepAlive(this);
        }

       
        /// <summary>
        /// Returns this object's FIR structure, widened to the root pointer type so root-typed code
        /// can reach it.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)this.m_native;
            }
        }
      
        /// <summary>
        /// Does work only when disposing is false: FinalizeNative first, then the base Finalize in
        /// a finally block so it runs even if FinalizeNative throws. When disposing is true,
        /// nothing happens. The flag is marshalled as one byte.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                try
                {
                    this.FinalizeNative();
                }
                finally
                {
                    base.Finalize();
                }
            }
        }
    }
}
