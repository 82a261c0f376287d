/*
 * Exposes the attack, release and hold time bounds held in a native dynamics-detector
 * construction-parameter structure as managed OcaTimeInterval properties. Each property reads or
 * writes its field in place through the m_native pointer, reached via the Native override, so the
 * native structure is the live store of these values. GetObjectData saves the six bounds by
 * reading those properties. OnDeserialization writes the six m_ fields back into the native
 * structure after the base class has restored its own part. When disposing is false, Dispose runs
 * FinalizeNative and then the base Finalize.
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
    public partial class OcaDynamicsDetectorConstructionParameters : OcaActuatorConstructionParameters
    {
        #region Predefined Properties

        /// <summary>
        /// Points at the native structure that backs every property. It must refer to valid memory
        /// before any property, GetObjectData or OnDeserialization is used, because none of them
        /// tests it for null.
        /// </summary>
        unsafe private global::OcaNative.OcaDynamicsDetectorConstructionParameters* m_native;

        /// <summary>
        /// Managed copies that OnDeserialization uses as its source. The properties and
        /// GetObjectData here work on the native structure instead, so setting a property does not
        /// update these fields.
        /// </summary>
        private OcaTimeInterval m_minAttackTime;
        private OcaTimeInterval m_maxAttackTime;
        private OcaTimeInterval m_minReleaseTime;
        private OcaTimeInterval m_maxReleaseTime;
        private OcaTimeInterval m_minHoldTime;
        private OcaTimeInterval m_maxHoldTime;
       
        /// <summary>
        /// Reads and writes the native minAttackTime field directly, with no managed cache, so
        /// every read sees the latest write from any path.
        /// </summary>
        unsafe public OcaTimeInterval MinAttackTime
        {
            get
            {
                // Native is typed as the root structure pointer, so it is cast back to the
                // dynamics-detector structure before the field is read and converted to
                // OcaTimeInterval.
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minAttackTime;
                // Keeps this object reachable until the native read has finished, so it cannot be
                // finalized while the raw pointer taken from it is still in use.
                GC.KeepAlive(this);
                return veValue;
            }
            // Converts the value to float before storing it, so a later read returns the converted
            // value.
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minAttackTime = (float)value;
                // Same reachability guard as the getter, placed after the write.
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place pattern over maxAttackTime; nothing here requires it to be at least
        /// MinAttackTime.
        /// </summary>
        unsafe public OcaTimeInterval MaxAttackTime
        {
            get
            {
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxAttackTime;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxAttackTime = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place pattern over the native minReleaseTime field.
        /// </summary>
        unsafe public OcaTimeInterval MinReleaseTime
        {
            get
            {
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minReleaseTime;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minReleaseTime = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place pattern over maxReleaseTime, with no ordering against MinReleaseTime.
        /// </summary>
        unsafe public OcaTimeInterval MaxReleaseTime
        {
            get
            {
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxReleaseTime;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxReleaseTime = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place pattern over the native minHoldTime field.
        /// </summary>
        unsafe public OcaTimeInterval MinHoldTime
        {
            get
            {
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minHoldTime;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minHoldTime = (float)value;
                GC.KeepAlive(this);
            }
        }

       
        /// <summary>
        /// Same in-place pattern over maxHoldTime, with no ordering against MinHoldTime.
        /// </summary>
        unsafe public OcaTimeInterval MaxHoldTime
        {
            get
            {
                OcaTimeInterval veValue = (OcaTimeInterval)((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxHoldTime;
                GC.KeepAlive(this);
                return veValue;
            }
            set
            {
                ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxHoldTime = (float)value;
                GC.KeepAlive(this);
            }
        }
        #endregion

       
        /// <summary>
        /// Adds the base class's entries first and then the six bounds under their property names.
        /// The values come from the properties, so the current native state is saved, not the m_
        /// fields. For example, after MinAttackTime is set, the "MinAttackTime" entry carries the
        /// new value even though m_minAttackTime is unchanged.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
  
            OcaTimeInterval eMinAttackTime = MinAttackTime;
            info.AddValue("MinAttackTime", eMinAttackTime);
            OcaTimeInterval eMaxAttackTime = MaxAttackTime;
            info.AddValue("MaxAttackTime", eMaxAttackTime);
            OcaTimeInterval eMinReleaseTime = MinReleaseTime;
            info.AddValue("MinReleaseTime", eMinReleaseTime);
            OcaTimeInterval eMaxReleaseTime = MaxReleaseTime;
            info.AddValue("MaxReleaseTime", eMaxReleaseTime);
            OcaTimeInterval eMinHoldTime = MinHoldTime;
            info.AddValue("MinHoldTime", eMinHoldTime);
            OcaTimeInterval eMaxHoldTime = MaxHoldTime;
            info.AddValue("MaxHoldTime", eMaxHoldTime);
        }

        
        /// <summary>
        /// Copies each m_ field into its native field after the base class has finished its own
        /// restore. m_native must already point to a valid structure by then. Each write is
        /// followed by GC.KeepAlive for the same reason as in the setters.
        /// </summary>
        unsafe public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
 
            OcaTimeInterval eMinAttackTime = m_minAttackTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minAttackTime = (float)eMinAttackTime;
            GC.KeepAlive(this);
            OcaTimeInterval eMaxAttackTime = m_maxAttackTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxAttackTime = (float)eMaxAttackTime;
            GC.KeepAlive(this);
            OcaTimeInterval eMinReleaseTime = m_minReleaseTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minReleaseTime = (float)eMinReleaseTime;
            GC.KeepAlive(this);
            OcaTimeInterval eMaxReleaseTime = m_maxReleaseTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxReleaseTime = (float)eMaxReleaseTime;
            GC.KeepAlive(this);
            OcaTimeInterval eMinHoldTime = m_minHoldTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->minHoldTime = (float)eMinHoldTime;
            GC.KeepAlive(this);
            OcaTimeInterval eMaxHoldTime = m_maxHoldTime;
            ((global::OcaNative.OcaDynamicsDetectorConstructionParameters*)Native)->maxHoldTime = (float)eMaxHoldTime;
            GC.KeepAlive(this);
        }

       
        /// <summary>
        /// Overrides the base accessor so that code using the root type reaches this object's own
        /// structure; the properties here cast it back to the dynamics-detector type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)this.m_native;
            }
        }
      
        /// <summary>
        /// Acts only when disposing is false. It calls FinalizeNative and then the base Finalize,
        /// and the finally block makes the base step run even if FinalizeNative throws. When
        /// disposing is true, nothing happens here. HandleProcessCorruptedStateExceptions lets this
        /// try/finally see corrupted-state exceptions, and MarshalAs(U1) marshals the flag as one
        /// byte.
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
