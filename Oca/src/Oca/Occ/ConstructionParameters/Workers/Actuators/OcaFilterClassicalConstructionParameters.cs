/*
 * Exposes the frequency and filter-order bounds of a native classical-filter
 * construction-parameter structure as managed properties. Each property accesses its native field
 * in place through m_native, reached via the Native override. Frequencies go through float and
 * orders through UInt16. GetObjectData saves the current native values, and OnDeserialization
 * writes the four m_ fields into the native structure after the base restore. When disposing is
 * false, Dispose calls FinalizeNative and then the base Finalize.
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
    public partial class OcaFilterClassicalConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Predefined Properties

        /// <summary>
        /// Backing pointer for the four properties. It must point to a valid classical-filter
        /// structure before any of them, GetObjectData or OnDeserialization runs, since no null
        /// test is made.
        /// </summary>
        unsafe private global::OcaNative.OcaFilterClassicalConstructionParameters* m_native;

        /// <summary>
        /// Source values for OnDeserialization only. Property setters write to native memory and
        /// leave these unchanged.
        /// </summary>
        private OcaFrequency m_minFrequency;
        private OcaFrequency m_maxFrequency;
        private OcaUint16 m_minOrder;
        private OcaUint16 m_maxOrder;
       
        /// <summary>
        /// Reads and writes the native minFrequency field in place; Native is cast from the root
        /// pointer type to reach it.
        /// </summary>
        unsafe public OcaFrequency MinFrequency
        {
            get
            {
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minFrequency;
                // Keeps this object reachable until the native read is done, so it cannot be
                // finalized mid-access.
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minFrequency = (float)value;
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
                OcaFrequency veValue = (OcaFrequency)((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxFrequency;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxFrequency = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Order bounds are integers. The setter narrows the value to UInt16 and the getter wraps
        /// the stored UInt16 back in OcaUint16. For example, setting 4 stores 4 and reads back as
        /// 4.
        /// </summary>
        unsafe public OcaUint16 MinOrder
        {
            get
            {
                OcaUint16 veValue = (OcaUint16)((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minOrder;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minOrder = (UInt16)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same UInt16 in-place access over maxOrder, with no ordering against MinOrder.
        /// </summary>
        unsafe public OcaUint16 MaxOrder
        {
            get
            {
                OcaUint16 veValue = (OcaUint16)((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxOrder;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxOrder = (UInt16)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

       
        /// <summary>
        /// Adds the base class's entries first, then the four bounds read through the properties,
        /// so the current native values are saved, not the m_ fields.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
  
            OcaFrequency eMinFrequency = MinFrequency;
            info.AddValue("MinFrequency", eMinFrequency);
            OcaFrequency eMaxFrequency = MaxFrequency;
            info.AddValue("MaxFrequency", eMaxFrequency);
            OcaUint16 eMinOrder = MinOrder;
            info.AddValue("MinOrder", eMinOrder);
            OcaUint16 eMaxOrder = MaxOrder;
            info.AddValue("MaxOrder", eMaxOrder);
        }

        
        /// <summary>
        /// Restores the base class first, then copies the four m_ fields into native memory, using
        /// the same float and UInt16 conversions as the setters. m_native must be valid at this
        /// point.
        /// </summary>
        unsafe public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
 
            OcaFrequency eMinFrequency = m_minFrequency;
            ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minFrequency = (float)eMinFrequency;
            GC.KeepAlive(this);
            OcaFrequency eMaxFrequency = m_maxFrequency;
            ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxFrequency = (float)eMaxFrequency;
            GC.KeepAlive(this);
            OcaUint16 eMinOrder = m_minOrder;
            ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->minOrder = (UInt16)eMinOrder;
            GC.KeepAlive(this);
            OcaUint16 eMaxOrder = m_maxOrder;
            ((global::OcaNative.OcaFilterClassicalConstructionParameters*)Native)->maxOrder = (UInt16)eMaxOrder;
            GC.KeepAlive(this);
        }

       
        /// <summary>
        /// Hands root-typed code this object's classical-filter structure, widened to the root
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
        /// Only the path where disposing is false does work: FinalizeNative, then the base Finalize
        /// from the finally block even if FinalizeNative throws. When disposing is true, the method
        /// is a no-op. The flag is marshalled as one byte.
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
