/*
 * Managed wrapper for a polynomial filter. Static getters return native descriptors for A, B,
 * sample rate and maximum order. The only setter changes the sample rate, and it returns the
 * native status narrowed to an OcaStatus.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaFilterPolynomial : OcaActuator
    {
        /// <summary>
        /// APropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor APropertyDescriptor
        {
            get
            {
                // Every read calls native code and converts the result; nothing is cached.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterPolynomial_GetAPropertyDescriptor();
            }
        }


        /// <summary>
        /// BPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor BPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterPolynomial_GetBPropertyDescriptor();
            }
        }


        /// <summary>
        /// SampleRatePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SampleRatePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterPolynomial_GetSampleRatePropertyDescriptor();
            }
        }


        /// <summary>
        /// MaxOrderPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor MaxOrderPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterPolynomial_GetMaxOrderPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSampleRate (OcaFrequency rate)
        {
            // The rate becomes a float, and Native is cast to the polynomial native type before
            // the call.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterPolynomial_SetSampleRate((global::OcaNative.OcaFilterPolynomial*)Native, (float)rate);
            GC.KeepAlive((object)this);
            // The cast chain int then byte keeps only the low eight bits, so 256 would become 0.
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFilterPolynomial()
        {
        }
    }
}
