/*
 * Wraps a native frequency actuator, with a static descriptor getter and a setter that forwards a
 * frequency and returns the native status as an OcaStatus.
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
    public abstract class OcaFrequencyActuator : OcaActuator
    {
        /// <summary>
        /// Gets the FrequencyPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor FrequencyPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFrequencyActuator_GetFrequencyPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetFrequency (OcaFrequency frequency)
        {
            // The OcaFrequency is converted to float before the call; the status is then narrowed
            // to its low byte.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFrequencyActuator_SetFrequency((global::OcaNative.OcaFrequencyActuator*)Native, (float)frequency);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFrequencyActuator()
        {
        }
    }
}
