/*
 * Wraps a native identification actuator, with a static descriptor getter for Active and a setter
 * that forwards the flag and returns the narrowed native status.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaIdentificationActuator : OcaActuator
    {
        /// <summary>
        /// Gets the ActivePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor ActivePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaIdentificationActuator_GetActivePropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetActive (OcaBoolean active)
        {
            // Along with the converted bool, a fixed (byte)1 is passed on every call, whatever the
            // value of active.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaIdentificationActuator_SetActive((global::OcaNative.OcaIdentificationActuator*)Native, (bool)active, (byte)1);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaIdentificationActuator()
        {
        }
    }
}
