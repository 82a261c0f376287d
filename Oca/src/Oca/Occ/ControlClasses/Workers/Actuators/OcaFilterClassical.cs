/*
 * Managed wrapper for a classical filter whose frequency, passband, shape, order and parameter are
 * each set through a native call. Static descriptor getters query native code on every read. Every
 * setter converts its typed argument to the matching native or primitive type, passes it with the
 * Native pointer, pins the wrapper until the call returns, and narrows the native status to an
 * OcaStatus.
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
    public abstract class OcaFilterClassical : OcaActuator
    {
        /// <summary>
        /// FrequencyPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor FrequencyPropertyDescriptor
        {
            get
            {
                // No descriptor is cached here; every access calls native code and applies an
                // explicit conversion to the result.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterClassical_GetFrequencyPropertyDescriptor();
            }
        }


        /// <summary>
        /// PassbandPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor PassbandPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterClassical_GetPassbandPropertyDescriptor();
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
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterClassical_GetShapePropertyDescriptor();
            }
        }


        /// <summary>
        /// OrderPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor OrderPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterClassical_GetOrderPropertyDescriptor();
            }
        }


        /// <summary>
        /// ParameterPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor ParameterPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterClassical_GetParameterPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetFrequency (OcaFrequency frequency)
        {
            // The OcaFrequency value is reduced to a plain float by explicit conversion before it
            // crosses into native code.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterClassical_SetFrequency((global::OcaNative.OcaFilterClassical*)Native, (float)frequency);
            // The wrapper is pinned until the native call returns, so the garbage collector cannot
            // reclaim it while Native is being used.
            GC.KeepAlive((object)this);
            // Only the low byte of the native status is kept: int 260 would come back as 4.
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetPassband (OcaFilterPassband passband)
        {
            // The passband goes to the native type by explicit conversion; no range check is made
            // on the managed side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterClassical_SetPassband((global::OcaNative.OcaFilterClassical*)Native, (global::OcaNative.OcaFilterPassband)passband);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetShape (OcaClassicalFilterShape shape)
        {
            // The shape goes to the native type by explicit conversion and is passed unchecked.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterClassical_SetShape((global::OcaNative.OcaFilterClassical*)Native, (global::OcaNative.OcaClassicalFilterShape)shape);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetOrder (OcaUint16 order)
        {
            // The order is narrowed to ushort, so it must fit in 0 to 65535.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterClassical_SetOrder((global::OcaNative.OcaFilterClassical*)Native, (ushort)order);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetParameter (OcaFloat32 parameter)
        {
            // The parameter is passed as a raw float, so its meaning and range are left to the
            // native side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterClassical_SetParameter((global::OcaNative.OcaFilterClassical*)Native, (float)parameter);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        /// <summary>
        /// The constructor is protected and empty, so only subclasses can construct the class, and
        /// no state is set up here.
        /// </summary>
        protected OcaFilterClassical()
        {
        }
    }
}
