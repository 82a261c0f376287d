/*
 * Abstract base for gain actuators: SetGain converts the dB value to a float and writes it to the
 * native gain object through the inherited Native pointer, and the static descriptor names the
 * gain property.
 */
using System;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

using Oca.Occ;

using Oca.Occ.ControlClasses;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    abstract public class OcaGain : OcaActuator
    {
        unsafe static public Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor GainPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaGain_GainPropertyDescriptor();
            }
        }

        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetGain(OcaDB gain)
        {
            global::OcaNative.OcaStatus value = global::OcaNative.NativeMethods.OcaGain_SetGain((global::OcaNative.OcaGain*)Native, (float)gain);
            // Prevents finalization of this wrapper while the native call still uses its pointer.
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)value;
        }
    }
}
