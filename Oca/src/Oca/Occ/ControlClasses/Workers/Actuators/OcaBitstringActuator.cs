/*
 * Abstract base for actuators that hold a string of bits and write it through a native object.
 * SetBit changes one bit and SetBitstring replaces the whole string. Both call the native actuator
 * reached through the inherited Native pointer and cast the native status to the managed
 * OcaStatus. The static descriptor identifies the bitstring property for use elsewhere in the
 * framework.
 */
using System;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

using Oca.Occ;

using Oca.Occ.ControlClasses;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    abstract public class OcaBitstringActuator : OcaBasicActuator
    {
        /// <summary>
        /// Asks the native layer for the descriptor on each read and converts it to the managed
        /// type.
        /// </summary>
        unsafe static public Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor BitstringPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaBitstringActuator_BitstringPropertyDescriptor();
            }
        }

        /// <summary>
        /// Writes a single bit, given by index, into the native bitstring and returns the native
        /// status.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetBit(OcaUint16 bitNr, OcaBoolean value)
        {
            global::OcaNative.OcaStatus status = global::OcaNative.NativeMethods.OcaBitstringActuator_SetBit((global::OcaNative.OcaBitstringActuator*)Native, (ushort)bitNr, (bool)value);
            // Keeps this wrapper reachable until the native call has returned, so it cannot be
            // finalized while its native pointer is in use.
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)status;
        }

        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetBitstring(Oca.Occ.DataTypes.OcaBitstring bitString)
        {
            // A null bitstring is rejected before any native call, because its native pointer is
            // read on the next step.
            if (null == bitString)
            {
                throw new ArgumentNullException("bitString");
            }

            global::OcaNative.OcaStatus value = global::OcaNative.NativeMethods.OcaBitstringActuator_SetBitstring((global::OcaNative.OcaBitstringActuator*)Native, bitString.op_Implicit());
            // Both the argument and this object must outlive the native call, since the call uses
            // their raw native pointers.
            GC.KeepAlive(bitString);
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)value;
        }
    }
}
