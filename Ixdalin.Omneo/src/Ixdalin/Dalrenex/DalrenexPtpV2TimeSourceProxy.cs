/*
 * Forwards time-source settings for one device object to exported functions in ZenvaNix.Native.dll
 * through P/Invoke. Every public method follows one pattern: it converts the base proxy's
 * SessionID and TargetONo, or a caller-supplied handle, along with its arguments, to primitive
 * types. It then calls the matching extern, calls GC.KeepAlive(this), and returns the native
 * OcaStatus unchanged. Set calls carry the object number, while End calls carry only the session
 * and a handle. This class itself enforces no order or pairing between Set and End calls.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.Proxies.Agents;
using OcaDataTypes = Oca.Occ.DataTypes.Framework;
using DalrenexDataTypes = Ixdalin.Omneo.DataTypes;

namespace Ixdalin.Dalrenex
{
    /// <summary>
    /// A thin proxy for one time-source object on the device. Each Set method sends one setting for
    /// this session and object number, and the matching End method finishes that pending request.
    /// All work happens in ZenvaNix.Native.dll. This class holds no state beyond what the base
    /// proxy keeps.
    /// </summary>
    public class DalrenexPtpV2TimeSourceProxy : OcaTimeSourceProxy
    {
        /// <summary>
        /// Hands both identifiers straight to the base proxy without checking them; every later
        /// call reads them back through the SessionID and TargetONo properties.
        /// </summary>
        public DalrenexPtpV2TimeSourceProxy(
            OcaSessionID sessionID,
            OcaONo targetONo)
             : base(
                sessionID, targetONo)
        {
        }

        /// <summary>
        /// EntryPoint must match the export name in ZenvaNix.Native.dll. The C# method name can
        /// change freely, but a mismatched EntryPoint only fails at the first call with
        /// EntryPointNotFoundException.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetModeWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetMode(ushort sessionID, uint targetONo, DalrenexDataTypes.OmneoPtpv2Mode mode);

        /// <summary>
        /// Returns the native status as-is and throws nothing on a failed status, so callers must
        /// inspect the returned OcaStatus; only a missing DLL or export raises an exception, at the
        /// first call that needs it.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetMode(DalrenexDataTypes.OmneoPtpv2Mode mode)
        {
            // The mode enum crosses the boundary as its underlying integer type, so the native
            // export's parameter width has to match that enum's declared base type.
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetMode((ushort)SessionID, (uint)TargetONo, mode);
            // Keeps this proxy reachable until the native call has returned, so the garbage
            // collector cannot treat the object as dead while native code is still running with
            // its identifiers.
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Binds by EntryPoint string, not by the C# name, like every other import here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetModeWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetMode(ushort sessionID, uint handle);

        /// <summary>
        /// Passes only the session and the handle, not TargetONo, so the handle alone must identify
        /// which pending request on this session is being finished.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetMode(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // The handle is converted to a plain uint; an End call for a different setting or
            // session is not rejected here, and any mismatch would only show in the returned
            // status.
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetMode((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// The System.Boolean parameter has no MarshalAs attribute, so by default it is marshaled
        /// as a 4-byte Win32 BOOL, and the native export must expect that width.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetSlaveOnlyWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetSlaveOnly(ushort sessionID, uint targetONo, System.Boolean slaveOnly);

        /// <summary>
        /// Unlike the byte-sized settings, the OcaBoolean argument is passed without an explicit
        /// cast and relies on its implicit conversion to bool.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetSlaveOnly(Oca.Occ.DataTypes.OcaBoolean slaveOnly)
        {
            // Uses the same KeepAlive and pass-through status pattern as SetMode, so status
            // handling is identical for every setting.
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetSlaveOnly((ushort)SessionID, (uint)TargetONo, slaveOnly);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetSlaveOnly request; same session-plus-handle contract as EndSetMode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetSlaveOnlyWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetSlaveOnly(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSlaveOnly(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetSlaveOnly((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Unsigned byte on the native side, so the full 0 to 255 range can be passed through.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetPriority1Wrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetPriority1(ushort sessionID, uint targetONo, byte priority1);

        /// <summary>
        /// The explicit (byte) conversion turns the OcaUint8 wrapper into the primitive the extern
        /// signature requires.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetPriority1(Oca.Occ.DataTypes.OcaUint8 priority1)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetPriority1((ushort)SessionID, (uint)TargetONo, (byte)priority1);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetPriority1 request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetPriority1Wrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetPriority1(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPriority1(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetPriority1((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Same shape as SetPriority1 but bound to a separate export; sharing a byte signature
        /// means a wrong EntryPoint here would compile and run while silently changing the other
        /// priority.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetPriority2Wrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetPriority2(ushort sessionID, uint targetONo, byte priority);

        /// <summary>
        /// Converts the OcaUint8 to byte exactly like SetPriority1.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetPriority2(Oca.Occ.DataTypes.OcaUint8 priority)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetPriority2((ushort)SessionID, (uint)TargetONo, (byte)priority);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetPriority2 request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetPriority2Wrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetPriority2(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPriority2(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetPriority2((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Another byte-typed setting with its own export.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetDomainNumberWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetDomainNumber(ushort sessionID, uint targetONo, byte domainNumber);

        /// <summary>
        /// Converts the OcaUint8 to byte and sends it with this object's number.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetDomainNumber(Oca.Occ.DataTypes.OcaUint8 domainNumber)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetDomainNumber((ushort)SessionID, (uint)TargetONo, (byte)domainNumber);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetDomainNumber request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetDomainNumberWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetDomainNumber(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetDomainNumber(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetDomainNumber((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Declared as sbyte, so negative values such as -3 are representable, unlike the
        /// byte-typed settings above.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetSyncIntervalWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetSyncInterval(ushort sessionID, uint targetONo, sbyte syncInterval);

        /// <summary>
        /// The (sbyte) conversion preserves the sign carried by OcaInt8.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetSyncInterval(Oca.Occ.DataTypes.OcaInt8 syncInterval)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetSyncInterval((ushort)SessionID, (uint)TargetONo, (sbyte)syncInterval);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetSyncInterval request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetSyncIntervalWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetSyncInterval(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSyncInterval(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetSyncInterval((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Also signed, matching SetSyncInterval, so the native export must take a signed 8-bit
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetAnnounceIntervalWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetAnnounceInterval(ushort sessionID, uint targetONo, sbyte announceInterval);

        /// <summary>
        /// Converts the OcaInt8 to sbyte and sends it with this object's number.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetAnnounceInterval(Oca.Occ.DataTypes.OcaInt8 announceInterval)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetAnnounceInterval((ushort)SessionID, (uint)TargetONo, (sbyte)announceInterval);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetAnnounceInterval request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetAnnounceIntervalWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetAnnounceInterval(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetAnnounceInterval(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetAnnounceInterval((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Byte-typed, so values from 0 to 255 are passed through.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetMulticastPortTtlWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetMulticastPortTtl(ushort sessionID, uint targetONo, byte ttl);

        /// <summary>
        /// Converts the OcaUint8 to byte and sends it with this object's number.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetMulticastPortTtl(Oca.Occ.DataTypes.OcaUint8 ttl)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetMulticastPortTtl((ushort)SessionID, (uint)TargetONo, (byte)ttl);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetMulticastPortTtl request using only the session and handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetMulticastPortTtlWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetMulticastPortTtl(ushort sessionID, uint handle);

        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetMulticastPortTtl(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetMulticastPortTtl((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Arguments are matched to the native function by position only, so the order here must
        /// match the export exactly; swapping two byte parameters would still compile but deliver
        /// each value to the wrong setting.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_SetMultipleWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_SetMultiple(ushort sessionID, 
            uint targetONo, 
            Oca.Occ.DataTypes.Framework.OcaParameterMask mask, 
            DalrenexDataTypes.OmneoPtpv2Mode mode, 
            System.Boolean slaveOnly, 
            byte priority11, 
            byte priority12, 
            byte domainNumber, 
            sbyte syncInterval, 
            sbyte announceInterval, 
            byte ttl);

        /// <summary>
        /// All nine values are always marshaled, whatever the mask holds; the mask is passed
        /// through untouched, and this method does not skip or zero any argument.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetMultiple(
            OcaDataTypes.OcaParameterMask mask,
            DalrenexDataTypes.OmneoPtpv2Mode mode, 
            Oca.Occ.DataTypes.OcaBoolean slaveOnly, 
            Oca.Occ.DataTypes.OcaUint8 priority11, 
            Oca.Occ.DataTypes.OcaUint8 priority12, 
            Oca.Occ.DataTypes.OcaUint8 domainNumber, 
            Oca.Occ.DataTypes.OcaInt8 syncInterval, 
            Oca.Occ.DataTypes.OcaInt8 announceInterval,
            Oca.Occ.DataTypes.OcaUint8 ttl)
        {
            // The mask and mode are passed as their own types rather than converted to primitives,
            // so their layout and size must match what the native export expects.
            OcaStatus Status = DalrenexPtpV2TimeSourceProxy_SetMultiple((ushort)SessionID, (uint)TargetONo, mask, mode, slaveOnly, (byte)priority11, (byte)priority12, (byte)domainNumber, (sbyte)syncInterval, (sbyte)announceInterval, (byte)ttl);
            // Keeps the proxy alive across this larger call just as the single-setting methods do.
            System.GC.KeepAlive(this);
            return Status;
        }

        /// <summary>
        /// Finishes a SetMultiple request; the mask is not needed here, only the session and
        /// handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ZenvaNix.Native.dll", EntryPoint = "DalrenexPtpV2TimeSourceProxy_EndSetMultipleWrapper")]
        private static extern Oca.Occ.DataTypes.Framework.OcaStatus DalrenexPtpV2TimeSourceProxy_EndSetMultiple(ushort sessionID, uint handle);

        /// <summary>
        /// Returns a single status for the whole batched request, passed through unchanged like the
        /// other End methods.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetMultiple(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus Status = DalrenexPtpV2TimeSourceProxy_EndSetMultiple((ushort)SessionID, (uint)handle);
            System.GC.KeepAlive(this);
            return Status;
        }
    }
}
