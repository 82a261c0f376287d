/*
 * Wraps a native actuator holding an 8-bit signed setting, with a static descriptor getter and a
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
    public abstract class OcaInt8Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaInt8Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaInt8 setting)
        {
            // OcaInt8 becomes sbyte, so the setting spans -128 to 127 on the way into native code.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaInt8Actuator_SetSetting((global::OcaNative.OcaInt8Actuator*)Native, (sbyte)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaInt8Actuator()
        {
        }
    }
}
