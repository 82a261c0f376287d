/*
 * Wraps a native actuator holding a 16-bit signed setting, with a static descriptor getter and a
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
    public abstract class OcaInt16Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaInt16Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaInt16 setting)
        {
            // OcaInt16 becomes short, so the setting spans -32768 to 32767 on the way into native
            // code.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaInt16Actuator_SetSetting((global::OcaNative.OcaInt16Actuator*)Native, (short)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaInt16Actuator()
        {
        }
    }
}
