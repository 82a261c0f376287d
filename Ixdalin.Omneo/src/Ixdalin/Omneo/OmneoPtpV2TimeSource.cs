/*
 * Controls a native PTPv2 time source through the managed OcaTimeSource type. The public
 * constructor creates the native object with its event processor factory and hands the pointer to
 * the other constructor. Each setter passes Native and one value to the matching native call and
 * returns the result code cast to OcaStatus, then keeps this object alive until the call has
 * returned. SetMultiple sends every setting plus a parameter mask in one call. Dispose() destroys
 * the native object and suppresses finalization, so the setters must not be used afterwards.
 */
using Ixdalin.Omneo.DataTypes;
using Oca;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.ControlClasses.Agents;
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.Omneo
{
    using OcaStatus = Oca.Occ.DataTypes.Framework.OcaStatus;
    using OmneoPtpv2Mode = Ixdalin.Omneo.DataTypes.OmneoPtpv2Mode;

    public unsafe partial class OmneoPtpV2TimeSource : OcaTimeSource, IDisposable
    {
        /// <summary>
        /// The native object exists before any managed constructor body runs; if creation throws,
        /// no managed instance is produced.
        /// </summary>
        public OmneoPtpV2TimeSource() : 
            this(global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_CreateWithEventProcessorFactory())
        {
        }

        private void DestroyNative()
        {
            // Native is cast to the PTPv2 time source pointer type because the destroy call
            // expects that type.
            global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_Destroy((global::OcaNative.OmneoPtpV2TimeSource*)Native);
        }

        public OcaStatus SetMode(OmneoPtpv2Mode mode)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetMode((global::OcaNative.OmneoPtpV2TimeSource*)Native, mode);
            // Keeps this object reachable until the native setter has returned; every setter below
            // repeats this step.
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetSlaveOnly(OcaBoolean slaveOnly)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetSlaveOnly((global::OcaNative.OmneoPtpV2TimeSource*)Native, slaveOnly);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Priority1 and Priority2 are separate settings with separate native calls, each taking an
        /// OcaUint8.
        /// </summary>
        public OcaStatus SetPriority1(OcaUint8 priority)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetPriority1((global::OcaNative.OmneoPtpV2TimeSource*)Native, priority);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetPriority2(OcaUint8 priority)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetPriority2((global::OcaNative.OmneoPtpV2TimeSource*)Native, priority);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetDomainNumber(OcaUint8 domainNumber)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetDomainNumber((global::OcaNative.OmneoPtpV2TimeSource*)Native, domainNumber);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Sync and announce intervals take a signed OcaInt8, unlike the other numeric settings, so
        /// negative values can be passed.
        /// </summary>
        public OcaStatus SetSyncInterval(OcaInt8 syncInterval)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetSyncInterval((global::OcaNative.OmneoPtpV2TimeSource*)Native, syncInterval);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetAnnounceInterval(OcaInt8 announceInterval)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetAnnounceInterval((global::OcaNative.OmneoPtpV2TimeSource*)Native, announceInterval);
            GC.KeepAlive(this);
            return result;
        }
        public OcaStatus SetMulticastPortTtl(OcaUint8 ttl)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetMulticastPortTtl((global::OcaNative.OmneoPtpV2TimeSource*)Native, ttl);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// All eight values are always sent together with the mask, in the same order as the native
        /// call's parameters.
        /// </summary>
        public OcaStatus SetMultiple(OcaParameterMask mask, OmneoPtpv2Mode mode, OcaBoolean slaveOnly, OcaUint8 priority1, OcaUint8 priority2, OcaUint8 domainNumber, OcaInt8 syncInterval, OcaInt8 announceInterval, OcaUint8 ttl)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OmneoPtpV2TimeSource_SetMultiple((global::OcaNative.OmneoPtpV2TimeSource*)Native, mask, mode, slaveOnly, priority1, priority2, domainNumber, syncInterval, announceInterval, ttl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path destroys the native object; with disposing false nothing is
        /// released here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed only after Dispose(true) has returned, so if
            // DestroyNative throws, the object stays registered for finalization.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
