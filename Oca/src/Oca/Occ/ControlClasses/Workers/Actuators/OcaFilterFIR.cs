/*
 * Managed wrapper for an FIR filter. Static getters return descriptors for length, coefficients
 * and sample rate. Only the sample rate has a setter, which forwards a float to the native object
 * and returns the narrowed native status.
 */
using System;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaFilterFIR : OcaActuator
    {
        /// <summary>
        /// Gets the LengthPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor LengthPropertyDescriptor
        {
            get
            {
                // Every read performs a fresh native call and conversion; the result is not
                // cached.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterFIR_GetLengthPropertyDescriptor();
            }
        }


        /// <summary>
        /// Gets the CoefficientsPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor CoefficientsPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterFIR_GetCoefficientsPropertyDescriptor();
            }
        }


        /// <summary>
        /// Gets the SampleRatePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SampleRatePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterFIR_GetSampleRatePropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSampleRate (OcaFrequency rate)
        {
            // The OcaFrequency is converted to float, and the Native pointer is cast to the FIR
            // native type before the call.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterFIR_SetSampleRate((global::OcaNative.OcaFilterFIR*)Native, (float)rate);
            GC.KeepAlive((object)this);
            // The status is narrowed through byte, so only its low eight bits reach the caller.
            return (OcaStatus)(byte)((int)hr);
        }

        /// <summary>
        /// The constructor is protected and empty; subclasses provide whatever backs Native.
        /// </summary>
        protected OcaFilterFIR()
        {
        }
    }
}
