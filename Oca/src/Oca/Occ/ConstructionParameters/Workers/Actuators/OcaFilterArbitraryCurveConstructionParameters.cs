/*
 * Exposes the frequency, amplitude, phase and sample-rate bounds of a native arbitrary-curve
 * filter construction-parameter structure as managed properties. Each property converts between
 * its Oca wrapper type and float and accesses the native field in place through m_native, reached
 * via the Native override. GetObjectData serializes the eight bounds by reading the properties, so
 * it captures the native state. OnDeserialization first lets the base class restore itself, then
 * copies the eight m_ fields into the native structure. When disposing is false, Dispose releases
 * the native side with FinalizeNative and then calls the base Finalize.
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
    public partial class OcaFilterArbitraryCurveConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Predefined Properties

        /// <summary>
        /// Backing pointer for every property below. Nothing in this class tests it for null, so it
        /// must be set to a valid arbitrary-curve structure before any access.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterArbitraryCurveConstructionParameters* m_native;

        /// <summary>
        /// Managed values that OnDeserialization writes into the native structure. The properties
        /// bypass them, so they stay as they are when a property is set.
        /// </summary>
        private OcaFrequency m_minFrequency;
        private OcaFrequency m_maxFrequency;
        private OcaDB m_minAmplitude;
        private OcaDB m_maxAmplitude;
        private OcaFloat32 m_minPhase;
        private OcaFloat32 m_maxPhase;
        private OcaFrequency m_minSampleRate;
        private OcaFrequency m_maxSampleRate;
       
        /// <summary>
        /// Reads and writes the native minFrequency field in place, converting between OcaFrequency
        /// and float.
        /// </summary>
        unsafe public OcaFrequency MinFrequency
        {
            get
            {
                // Native returns the root pointer type, so it is cast to the arbitrary-curve
                // structure before this field can be reached.
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minFrequency;
                // Keeps this object alive past the native read, so finalization cannot run while
                // the raw pointer is in use.
                GC.KeepAlive(this);
                return veValue;
            }
            // Stores the value as float. The native field holds only what that conversion yields.
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minFrequency = (float)value;
                // Guard placed after the write for the same reason as in the getter.
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place access over maxFrequency; no check ties it to MinFrequency.
        /// </summary>
        unsafe public OcaFrequency MaxFrequency
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxFrequency;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxFrequency = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Amplitude bounds use OcaDB but are still stored through a float conversion, like the
        /// frequency bounds.
        /// </summary>
        unsafe public OcaDB MinAmplitude
        {
            get
            {
                OcaDB veValue = (OcaDB)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minAmplitude;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minAmplitude = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place access over maxAmplitude, with no ordering against MinAmplitude.
        /// </summary>
        unsafe public OcaDB MaxAmplitude
        {
            get
            {
                OcaDB veValue = (OcaDB)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxAmplitude;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxAmplitude = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Phase bounds are plain OcaFloat32 values, converted to and from float on each access.
        /// </summary>
        unsafe public OcaFloat32 MinPhase
        {
            get
            {
                OcaFloat32 veValue = (OcaFloat32)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minPhase;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minPhase = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place access over maxPhase, with no ordering against MinPhase.
        /// </summary>
        unsafe public OcaFloat32 MaxPhase
        {
            get
            {
                OcaFloat32 veValue = (OcaFloat32)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxPhase;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxPhase = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Sample-rate bounds reuse OcaFrequency and follow the same in-place float pattern.
        /// </summary>
        unsafe public OcaFrequency MinSampleRate
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minSampleRate;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minSampleRate = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place access over maxSampleRate, with no ordering against MinSampleRate.
        /// </summary>
        unsafe public OcaFrequency MaxSampleRate
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxSampleRate;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxSampleRate = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

       
        /// <summary>
        /// Adds the base class's entries first and then the eight bounds under their property
        /// names. Each value is read through its property, so the saved data matches the native
        /// structure. For example, after MinPhase is set, "MinPhase" carries that value while
        /// m_minPhase does not.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
  
            // Each entry name matches its property name; renaming one changes the key under which
            // the value is stored.
            OcaFrequency eMinFrequency = MinFrequency;
            info.AddValue("MinFrequency", eMinFrequency);
            OcaFrequency eMaxFrequency = MaxFrequency;
            info.AddValue("MaxFrequency", eMaxFrequency);
            OcaDB eMinAmplitude = MinAmplitude;
            info.AddValue("MinAmplitude", eMinAmplitude);
            OcaDB eMaxAmplitude = MaxAmplitude;
            info.AddValue("MaxAmplitude", eMaxAmplitude);
            OcaFloat32 eMinPhase = MinPhase;
            info.AddValue("MinPhase", eMinPhase);
            OcaFloat32 eMaxPhase = MaxPhase;
            info.AddValue("MaxPhase", eMaxPhase);
            OcaFrequency eMinSampleRate = MinSampleRate;
            info.AddValue("MinSampleRate", eMinSampleRate);
            OcaFrequency eMaxSampleRate = MaxSampleRate;
            info.AddValue("MaxSampleRate", eMaxSampleRate);
        }

        
        /// <summary>
        /// Restores the base class first, then pushes all eight m_ fields into the native structure
        /// in the same order GetObjectData writes them. m_native must be valid when this runs.
        /// </summary>
        unsafe public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
 
            // Each value passes through a local and a float conversion before reaching its native
            // field, followed by a KeepAlive that keeps this object reachable across the pointer
            // write.
            OcaFrequency eMinFrequency = m_minFrequency;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minFrequency = (float)eMinFrequency;
            GC.KeepAlive(this);
            OcaFrequency eMaxFrequency = m_maxFrequency;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxFrequency = (float)eMaxFrequency;
            GC.KeepAlive(this);
            OcaDB eMinAmplitude = m_minAmplitude;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minAmplitude = (float)eMinAmplitude;
            GC.KeepAlive(this);
            OcaDB eMaxAmplitude = m_maxAmplitude;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxAmplitude = (float)eMaxAmplitude;
            GC.KeepAlive(this);
            OcaFloat32 eMinPhase = m_minPhase;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minPhase = (float)eMinPhase;
            GC.KeepAlive(this);
            OcaFloat32 eMaxPhase = m_maxPhase;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxPhase = (float)eMaxPhase;
            GC.KeepAlive(this);
            OcaFrequency eMinSampleRate = m_minSampleRate;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->minSampleRate = (float)eMinSampleRate;
            GC.KeepAlive(this);
            OcaFrequency eMaxSampleRate = m_maxSampleRate;
            ((global::OcaNative.OcaFilterArbitraryCurveConstructionParameters*)Native)->maxSampleRate = (float)eMaxSampleRate;
            GC.KeepAlive(this);
        }

       
        /// <summary>
        /// Returns this object's own structure, widened to the root pointer type, so root-typed
        /// code reaches the arbitrary-curve data; the properties narrow it again.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)this.m_native;
            }
        }
      
        /// <summary>
        /// Runs only on the path where disposing is false. FinalizeNative comes first, and the base
        /// Finalize runs from the finally block even if FinalizeNative throws. When disposing is
        /// true, nothing is done. The attribute lets the try/finally handle corrupted-state
        /// exceptions, and the flag is marshalled as a one-byte value.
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
