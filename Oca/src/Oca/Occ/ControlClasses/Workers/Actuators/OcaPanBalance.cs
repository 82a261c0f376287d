/*
 * Wraps a native pan and balance actuator. Static getters return descriptors for position and
 * midpoint gain. Two setters forward those values as floats, keep the wrapper alive across each
 * native call, and narrow the returned status to an OcaStatus.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Copy from OCACommon.h
    /// </summary>
    public abstract class OcaPanBalance : OcaActuator
    {
        /// <summary>
        /// PositionPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor PositionPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaPanBalance_GetPositionPropertyDescriptor();
            }
        }


        /// <summary>
        /// MidpointGainPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor MidpointGainPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaPanBalance_GetMidpointGainPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetPosition (OcaFloat32 position)
        {
            // The position is passed as a raw float; any range check is left to native code.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaPanBalance_SetPosition((global::OcaNative.OcaPanBalance*)Native, (float)position);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetMidpointGain (OcaDB midpointGain)
        {
            // The midpoint gain in OcaDB is converted to float, so -3 dB arrives as -3.0f; the
            // status is then narrowed through byte.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaPanBalance_SetMidpointGain((global::OcaNative.OcaPanBalance*)Native, (float)midpointGain);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaPanBalance()
        {
        }
    }
}
