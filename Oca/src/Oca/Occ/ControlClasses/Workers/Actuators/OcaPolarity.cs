/*
 * Wraps a native polarity actuator, with a static descriptor getter for its state and a setter
 * that forwards a polarity state and returns the native status.
 */
using System;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaPolarity : OcaActuator
    {
        /// <summary>
        /// Gets the StatePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor StatePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaPolarity_GetStatePropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetState (OcaPolarityState state)
        {
            // The state goes to the native type by explicit conversion; no range check is made on
            // the managed side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaPolarity_SetState((global::OcaNative.OcaPolarity*)Native, (global::OcaNative.OcaPolarityState)state);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaPolarity()
        {
        }
    }
}
