/*
 * Wraps a native actuator holding a 64-bit floating setting, with a static descriptor getter and a
 * setter that forwards the value and returns the narrowed native status.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaFloat64Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFloat64Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaFloat64 setting)
        {
            // The value keeps double precision all the way into native code, unlike the
            // float-based actuators.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFloat64Actuator_SetSetting((global::OcaNative.OcaFloat64Actuator*)Native, (double)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFloat64Actuator()
        {
        }
    }
}
