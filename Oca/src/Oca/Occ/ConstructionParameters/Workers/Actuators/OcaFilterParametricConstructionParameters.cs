/*
 * Exposes the passband-gain and frequency bounds of a native parametric-filter
 * construction-parameter structure as managed OcaDB and OcaFrequency properties. Each property
 * converts to or from float and accesses its field in place through m_native, which the Native
 * override returns as a root-type pointer. GetObjectData serializes what the properties currently
 * read from native memory. OnDeserialization writes the four m_ fields into the native structure
 * once the base class has restored itself. When disposing is false, Dispose runs FinalizeNative
 * and then the base Finalize.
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
    public partial class OcaFilterParametricConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Predefined Properties

        /// <summary>
        /// Backing pointer for the four properties. It must point to a valid parametric-filter
        /// structure before any access, since no null test is made.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterParametricConstructionParameters* m_native;

        /// <summary>
        /// Managed sources for OnDeserialization. Property setters go straight to native memory and
        /// leave these as they were.
        /// </summary>
        private OcaDB m_minPassbandGain;
        private OcaDB m_maxPassbandGain;
        private OcaFrequency m_minFrequency;
        private OcaFrequency m_maxFrequency;
       
        /// <summary>
        /// Gain bounds are OcaDB values stored through a float conversion, with no range check.
        /// </summary>
        unsafe public OcaDB MinPassbandGain
        {
            get
            {
                // Native is cast from the root pointer type to the parametric structure before the
                // field is read.
                OcaDB veValue = (OcaDB)((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minPassbandGain;
                // Keeps this object reachable until the native read is done, so it cannot be
                // finalized while the pointer is in use.
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minPassbandGain = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same float in-place access over maxPassbandGain, with no ordering against
        /// MinPassbandGain.
        /// </summary>
        unsafe public OcaDB MaxPassbandGain
        {
            get
            {
                OcaDB veValue = (OcaDB)((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxPassbandGain;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxPassbandGain = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Frequency bounds follow the same float in-place pattern as the gains.
        /// </summary>
        unsafe public OcaFrequency MinFrequency
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minFrequency;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minFrequency = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place access over maxFrequency, with no check against MinFrequency.
        /// </summary>
        unsafe public OcaFrequency MaxFrequency
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxFrequency;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxFrequency = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

       
        /// <summary>
        /// Adds the base class's entries first, then the four bounds read through the properties.
        /// For example, after MinFrequency is set, the "MinFrequency" entry holds that native value
        /// even though m_minFrequency is unchanged.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
  
            OcaDB eMinPassbandGain = MinPassbandGain;
            info.AddValue("MinPassbandGain", eMinPassbandGain);
            OcaDB eMaxPassbandGain = MaxPassbandGain;
            info.AddValue("MaxPassbandGain", eMaxPassbandGain);
            OcaFrequency eMinFrequency = MinFrequency;
            info.AddValue("MinFrequency", eMinFrequency);
            OcaFrequency eMaxFrequency = MaxFrequency;
            info.AddValue("MaxFrequency", eMaxFrequency);
        }

        
        /// <summary>
        /// Restores the base class first, then copies each m_ field into native memory through a
        /// float conversion, with a KeepAlive after each write. m_native must be valid by this
        /// point.
        /// </summary>
        unsafe public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
 
            OcaDB eMinPassbandGain = m_minPassbandGain;
            ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minPassbandGain = (float)eMinPassbandGain;
            GC.KeepAlive(this);
            OcaDB eMaxPassbandGain = m_maxPassbandGain;
            ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxPassbandGain = (float)eMaxPassbandGain;
            GC.KeepAlive(this);
            OcaFrequency eMinFrequency = m_minFrequency;
            ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->minFrequency = (float)eMinFrequency;
            GC.KeepAlive(this);
            OcaFrequency eMaxFrequency = m_maxFrequency;
            ((global::OcaNative.OcaFilterParametricConstructionParameters*)Native)->maxFrequency = (float)eMaxFrequency;
            GC.KeepAlive(this);
        }

       
        /// <summary>
        /// Gives root-typed code this object's parametric-filter structure, widened to the root
        /// pointer type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)this.m_native;
            }
        }
      
        /// <summary>
        /// Acts only when disposing is false: FinalizeNative runs, then the base Finalize from the
        /// finally block even if FinalizeNative throws. When disposing is true, the method does
        /// nothing. The flag is marshalled as one byte.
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
