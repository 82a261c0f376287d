/*
 * Managed wrapper for a parametric filter. Static getters return native descriptors for frequency,
 * shape, Q and passband gain. The four setters each convert their argument, call native code with
 * the Native pointer cast to the parametric type, and keep the wrapper alive across the call. The
 * native status is then returned as an OcaStatus.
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
                // A new native query is made on every access; the descriptor is not stored in
                // managed code.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterParametric_GetFrequencyPropertyDescriptor();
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
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterParametric_GetShapePropertyDescriptor();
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
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterParametric_GetQPropertyDescriptor();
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
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFilterParametric_GetPassbandGainPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetFrequency (OcaFrequency frequency)
        {
            // The frequency goes out as a plain float through explicit conversion.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterParametric_SetFrequency((global::OcaNative.OcaFilterParametric*)Native, (float)frequency);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetShape (OcaParametricEQShape shape)
        {
            // The shape is converted to the native shape type without validation here.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterParametric_SetShape((global::OcaNative.OcaFilterParametric*)Native, (global::OcaNative.OcaParametricEQShape)shape);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetQ (OcaFloat32 q)
        {
            // Q is passed as a raw float; no bounds are enforced on the managed side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterParametric_SetQ((global::OcaNative.OcaFilterParametric*)Native, (float)q);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetPassbandGain (OcaDB gain)
        {
            // Gain in OcaDB is converted to float, so a value such as -6 dB arrives as -6.0f.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFilterParametric_SetPassbandGain((global::OcaNative.OcaFilterParametric*)Native, (float)gain);
            GC.KeepAlive((object)this);
            // The wrapper is kept reachable so the object behind Native is not collected mid-call.
            return (OcaStatus)(byte)((int)hr);
        }

        /// <summary>
        /// The constructor is protected and empty, for use by subclasses only.
        /// </summary>
        protected OcaFilterParametric()
        {
        }
    }
}
