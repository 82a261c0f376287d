using System;
using Interop.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaFilterParametric : OcaActuator
    {
        /// <summary>
        /// FrequencyPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor FrequencyPropertyDescriptor
        {
            get
            {
                // Each descriptor is fetched from the native library on every access.
                return (OcaPropertyDescriptor)NativeMethods.OcaFilterParametric_GetFrequencyPropertyDescriptor();
            }
        }


        /// <summary>
        /// ShapePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor ShapePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)NativeMethods.OcaFilterParametric_GetShapePropertyDescriptor();
            }
        }


        /// <summary>
        /// QPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor QPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)NativeMethods.OcaFilterParametric_GetQPropertyDescriptor();
            }
        }


        /// <summary>
        /// PassbandGainPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor PassbandGainPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)NativeMethods.OcaFilterParametric_GetPassbandGainPropertyDescriptor();
            }
        }


        /// <summary>
        /// Frequency is passed to the native side as a 32-bit float.
        /// </summary>
        public unsafe OcaStatus SetFrequency (OcaFrequency frequency)
        {
            global::OcaStatus hr = NativeMethods.OcaFilterParametric_SetFrequency((global::OcaFilterParametric*)Native, (float)frequency);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetShape (OcaParametricEQShape shape)
        {
            // Shape values cross by numeric cast, so both enum definitions must stay in step.
            global::OcaStatus hr = NativeMethods.OcaFilterParametric_SetShape((global::OcaFilterParametric*)Native, (global::OcaParametricEQShape)shape);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetQ (OcaFloat32 q)
        {
            // Q is passed unchanged as a 32-bit float.
            global::OcaStatus hr = NativeMethods.OcaFilterParametric_SetQ((global::OcaFilterParametric*)Native, (float)q);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetPassbandGain (OcaDB gain)
        {
            // The gain in OcaDB is passed as a 32-bit float.
            global::OcaStatus hr = NativeMethods.OcaFilterParametric_SetPassbandGain((global::OcaFilterParametric*)Native, (float)gain);
            // Keeps this object alive until the native call returns.
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFilterParametric()
        {
        }
    }
}
