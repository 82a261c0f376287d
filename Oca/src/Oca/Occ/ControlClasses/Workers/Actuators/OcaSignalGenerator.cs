/*
 * Managed wrapper for a native signal generator. Static getters return descriptors for eight
 * properties: two frequencies, level, waveform, sweep type, sweep time, sweep repeat and
 * generating. Setters exist for all of these except generating. Each setter converts its typed
 * argument to a float, bool or native enum-like type, calls native code with the Native pointer
 * cast to the generator type, and keeps the wrapper alive until the call returns. The native
 * status is then narrowed to a byte-sized OcaStatus. The code imposes no order between setters,
 * and each call stands alone.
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
    public abstract class OcaSignalGenerator : OcaActuator
    {
        /// <summary>
        /// Frequency1PropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor Frequency1PropertyDescriptor
        {
            get
            {
                // Every descriptor getter queries native code again on each read; no managed cache
                // sits between callers and the native table.
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetFrequency1PropertyDescriptor();
            }
        }


        /// <summary>
        /// Frequency2PropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor Frequency2PropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetFrequency2PropertyDescriptor();
            }
        }


        /// <summary>
        /// LevelPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor LevelPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetLevelPropertyDescriptor();
            }
        }


        /// <summary>
        /// WaveformPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor WaveformPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetWaveformPropertyDescriptor();
            }
        }


        /// <summary>
        /// SweepTypePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SweepTypePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetSweepTypePropertyDescriptor();
            }
        }


        /// <summary>
        /// SweepTimePropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SweepTimePropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetSweepTimePropertyDescriptor();
            }
        }


        /// <summary>
        /// SweepRepeatPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor SweepRepeatPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetSweepRepeatPropertyDescriptor();
            }
        }


        /// <summary>
        /// GeneratingPropertyDescriptor
        /// </summary>
        /// <value>The OcaPropertyDescriptor</value>
        public static unsafe OcaPropertyDescriptor GeneratingPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor)global::OcaNative.NativeMethods.OcaSignalGenerator_GetGeneratingPropertyDescriptor();
            }
        }


        public unsafe OcaStatus SetFrequency1 (OcaFrequency frequency)
        {
            // Frequency1 and Frequency2 use separate native entry points, and both take the value
            // as a plain float.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetFrequency1((global::OcaNative.OcaSignalGenerator*)Native, (float)frequency);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetFrequency2 (OcaFrequency frequency)
        {
            // No relation between the two frequencies is checked here; each setter passes its own
            // value on its own.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetFrequency2((global::OcaNative.OcaSignalGenerator*)Native, (float)frequency);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetLevel (OcaDBz level)
        {
            // The level in OcaDBz is converted to float, so a setting of -20 arrives as -20.0f.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetLevel((global::OcaNative.OcaSignalGenerator*)Native, (float)level);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetWaveform (OcaWaveformType waveform)
        {
            // The waveform is converted to the native type by explicit conversion and is passed
            // unchecked.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetWaveform((global::OcaNative.OcaSignalGenerator*)Native, (global::OcaNative.OcaWaveformType)waveform);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetSweepType (OcaSweepType sweepType)
        {
            // The sweep type is converted the same way, with no validation on the managed side.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetSweepType((global::OcaNative.OcaSignalGenerator*)Native, (global::OcaNative.OcaSweepType)sweepType);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetSweepTime (OcaTimeInterval sweepTime)
        {
            // OcaTimeInterval is reduced to a float before the call, so any finer precision it
            // holds is lost here.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetSweepTime((global::OcaNative.OcaSignalGenerator*)Native, (float)sweepTime);
            GC.KeepAlive((object)this);
            return (OcaStatus)(byte)((int)hr);
        }

        public unsafe OcaStatus SetSweepRepeat (OcaBoolean sweepRepeat)
        {
            // OcaBoolean is converted to bool and passed to native code.
            global::OcaNative.OcaStatus hr = global::OcaNative.NativeMethods.OcaSignalGenerator_SetSweepRepeat((global::OcaNative.OcaSignalGenerator*)Native, (bool)sweepRepeat);
            // The wrapper stays reachable until the native call has returned, so the object behind
            // Native cannot be reclaimed mid-call.
            GC.KeepAlive((object)this);
            // Only the low eight bits of the native status survive the int-to-byte cast.
            return (OcaStatus)(byte)((int)hr);
        }

        /// <summary>
        /// The constructor is protected and empty; subclasses supply the native object.
        /// </summary>
        protected OcaSignalGenerator()
        {
        }
    }
}
