/*
 * Drives a signal generator target through native calls: it sets two frequencies, a level, a
 * waveform, a sweep type, a sweep time and sweep repetition, and it starts and stops output. Every
 * setter and the Start and Stop commands read TargetONo into a local, narrow the session to ushort
 * and the target to uint, and return the native status code cast to OcaStatus. Each End method
 * sends only the session and a handle supplied by the caller, so it names no target object. The
 * class keeps no state beyond what its base holds.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public class OcaSignalGeneratorProxy : OcaActuatorProxy
    {
        public OcaSignalGeneratorProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Frequency1 and Frequency2 have separate native entry points but pass their values the
        /// same way: the OcaFrequency is converted to a float.
        /// </summary>
        public OcaStatus SetFrequency1(OcaFrequency frequency)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetFrequency1((ushort)SessionID, (uint)var_targetONo, (float)(float)(frequency));
        }

        public OcaStatus EndSetFrequency1(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetFrequency1((ushort)SessionID, (uint)handle);
        }

        public OcaStatus SetFrequency2(OcaFrequency frequency)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetFrequency2((ushort)SessionID, (uint)var_targetONo, (float)(float)(frequency));
        }

        public OcaStatus EndSetFrequency2(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetFrequency2((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// The OcaDBz level is converted to a float, and no range is checked here.
        /// </summary>
        public OcaStatus SetLevel(OcaDBz level)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetLevel((ushort)SessionID, (uint)var_targetONo, (float)(float)(level));
        }

        public OcaStatus EndSetLevel(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetLevel((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// The managed waveform enum is passed to the native call as an enum rather than converted
        /// to a number.
        /// </summary>
        public OcaStatus SetWaveform(Oca.Occ.DataTypes.Worker.OcaWaveformType waveform)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetWaveform((ushort)SessionID, (uint)var_targetONo, (OcaWaveformType)(waveform));
        }

        public OcaStatus EndSetWaveform(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetWaveform((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// The sweep type is passed through as an enum, the same way as the waveform.
        /// </summary>
        public OcaStatus SetSweepType(Oca.Occ.DataTypes.Worker.OcaSweepType sweepType)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetSweepType((ushort)SessionID, (uint)var_targetONo, (OcaSweepType)(sweepType));
        }

        public OcaStatus EndSetSweepType(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetSweepType((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// The OcaTimeInterval is converted to a float for the native call.
        /// </summary>
        public OcaStatus SetSweepTime(OcaTimeInterval sweepTime)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetSweepTime((ushort)SessionID, (uint)var_targetONo, (float)(float)(sweepTime));
        }

        public OcaStatus EndSetSweepTime(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetSweepTime((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Unlike the other setters, the OcaBoolean is passed as is, with no explicit cast.
        /// </summary>
        public OcaStatus SetSweepRepeat(OcaBoolean sweepRepeat)
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_SetSweepRepeat((ushort)SessionID, (uint)var_targetONo, sweepRepeat);
        }

        public OcaStatus EndSetSweepRepeat(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndSetSweepRepeat((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Carries no value, only the session and the target number.
        /// </summary>
        public OcaStatus Start()
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_Start((ushort)SessionID, (uint)var_targetONo);
        }

        /// <summary>
        /// Like every End method here, it sends only the session and the handle, narrowed to uint.
        /// </summary>
        public OcaStatus EndStart(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndStart((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Mirrors Start: only the session and the target are sent, and the native status code
        /// comes back as OcaStatus.
        /// </summary>
        public OcaStatus Stop()
        {
            OcaONo var_targetONo = TargetONo;

            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_Stop((ushort)SessionID, (uint)var_targetONo);
        }

        public OcaStatus EndStop(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaSignalGeneratorProxy_EndStop((ushort)SessionID, (uint)handle);
        }
    }
}
