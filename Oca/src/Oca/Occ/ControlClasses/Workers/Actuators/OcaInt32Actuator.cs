/*
 * Wraps a native actuator holding a 32-bit signed setting, with a static descriptor getter and a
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
    public abstract class OcaInt32Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaInt32Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaInt32 setting)
        {
            // OcaInt32 becomes int before the call; the status comes back through byte, keeping
            // its low eight bits.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaInt32Actuator_SetSetting((global::OcaNative.OcaInt32Actuator*)Native, (int)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaInt32Actuator()
        {
        }
    }
}
