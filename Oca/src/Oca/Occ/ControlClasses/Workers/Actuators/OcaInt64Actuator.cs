/*
 * Wraps a native actuator holding a 64-bit signed setting, with a static descriptor getter and a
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
    public abstract class OcaInt64Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaInt64Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaInt64 setting)
        {
            // OcaInt64 becomes long before the call; the status comes back through byte, keeping
            // its low eight bits.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaInt64Actuator_SetSetting((global::OcaNative.OcaInt64Actuator*)Native, (long)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaInt64Actuator()
        {
        }
    }
}
