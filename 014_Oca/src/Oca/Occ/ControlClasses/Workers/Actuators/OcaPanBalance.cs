using System;
using Interop.DataTypes;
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
                // Static descriptor fetched from the native library each time.
                return (OcaPropertyDescriptor)NativeMethods.OcaPanBalance_GetPositionPropertyDescriptor();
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
                return (OcaPropertyDescriptor)NativeMethods.OcaPanBalance_GetMidpointGainPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetPosition (OcaFloat32 position)
        {
            // Position is passed unchanged as a 32-bit float. This wrapper does no range check.
            global::OcaStatus hr = NativeMethods.OcaPanBalance_SetPosition((global::OcaPanBalance*)Native, (float)position);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetMidpointGain (OcaDB midpointGain)
        {
            // The midpoint gain in OcaDB is passed as a 32-bit float.
            global::OcaStatus hr = NativeMethods.OcaPanBalance_SetMidpointGain((global::OcaPanBalance*)Native, (float)midpointGain);
            // Keeps this object alive until the native call has returned.
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        protected OcaPanBalance()
        {
        }
    }
}
