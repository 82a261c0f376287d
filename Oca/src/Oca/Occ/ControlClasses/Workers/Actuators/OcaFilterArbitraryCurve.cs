/*
 * Managed wrapper for a native arbitrary-curve filter. Static getters fetch property descriptors
 * from native code. The two setters pass a transfer function or a sample rate to the native object
 * behind Native and turn the native status into an OcaStatus. Each setter keeps the wrapper, and
 * any wrapper argument, reachable with GC.KeepAlive until the native call has returned.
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
    public abstract class OcaFilterArbitraryCurve : OcaActuator
    {
        /// <summary>
        /// An Array of Frequency, Amplitude, Phase
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor TransferFunctionPropertyDescriptor
        {
            get
            {
                // Each read calls into native code again and converts the result; nothing is
                // cached on the managed side.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterArbitraryCurve_GetTransferFunctionPropertyDescriptor();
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
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterArbitraryCurve_GetSampleRatePropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetTransferFunction (OcaTransferFunction transferFunction)
        {
            // This goes through the overloaded == operator, which returns true for a null left
            // side only when the argument is null as well.
            if ((OcaTransferFunction)null == transferFunction)
            {
                throw new ArgumentNullException("transferFunction");
            }
            // op_Implicit hands over the argument's raw native pointer, not the managed wrapper
            // itself.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterArbitraryCurve_SetTransferFunction((global::OcaNative.OcaFilterArbitraryCurve*)Native, transferFunction.op_Implicit());
            // The argument stays reachable until after the native call, so the garbage collector
            // cannot reclaim it while native code still reads through its pointer.
            GC.KeepAlive((object)transferFunction);
            GC.KeepAlive((object)this);
            // The native status goes through int and then byte, so only its low eight bits
            // survive; a value of 257 would come back as 1.
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetSampleRate (OcaFrequency rate)
        {
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterArbitraryCurve_SetSampleRate((global::OcaNative.OcaFilterArbitraryCurve*)Native, (float)rate);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFilterArbitraryCurve()
        {
        }
    }
}
