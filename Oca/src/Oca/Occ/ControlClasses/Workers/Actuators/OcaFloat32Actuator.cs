/*
 * Wraps a native actuator holding a single 32-bit float setting, with a static descriptor getter
 * and a setter that forwards the value and returns the narrowed native status.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaFloat32Actuator : OcaBasicActuator
    {
        /// <summary>
        /// Gets the SettingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SettingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaFloat32Actuator_GetSettingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetSetting (OcaFloat32 setting)
        {
            // The OcaFloat32 is converted to float and passed to native code; no range check is
            // made on the managed side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaFloat32Actuator_SetSetting((global::OcaNative.OcaFloat32Actuator*)Native, (float)setting);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaFloat32Actuator()
        {
        }
    }
}
