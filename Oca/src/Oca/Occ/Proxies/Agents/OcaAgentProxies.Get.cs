/*
 * Network and media clock proxy calls that pass the session ID and target object number to native
 * functions, convert what comes back into managed types, and cast the native status to the managed
 * one by its byte value. Getters return an empty read-only collection when the native side hands
 * back no list, but a single rate comes back null. The setter turns each managed item into a
 * native pointer and keeps the managed list reachable until the native call has returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Sampling;

namespace Oca.Occ.Proxies.Agents
{
    public partial class OcaNetworkProxy
    {
        public unsafe OcaStatus GetSystemInterfaces(out ReadOnlyCollection<OcaNetworkSystemInterfaceID> systemInterfaces)
        {
            global::OcaNative.NativeNetworkSystemInterfaceList* nativeInterfaces;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaNetworkProxy_GetSystemInterfaces((ushort)SessionID, (uint)TargetONo, out nativeInterfaces);
            // A null native list becomes an empty collection, so systemInterfaces is not null here
            // even when the status reports failure.
            systemInterfaces = (null != nativeInterfaces) ? NetworkSystemInterfaceConverter.ConvertNativeToManaged(nativeInterfaces) : new ReadOnlyCollection<OcaNetworkSystemInterfaceID>(new OcaNetworkSystemInterfaceID[0]);
            // The native status is cast through byte, so both status enums must share the same
            // numeric values.
            return (OcaStatus)(byte)status;
        }

        public unsafe OcaStatus SetSystemInterfaces(IList<OcaNetworkSystemInterfaceID> systemInterfaces)
        {
            if (null == systemInterfaces)
            {
                throw new ArgumentNullException("systemInterfaces");
            }
            // One pointer per interface ID, in list order; an empty list sends an empty array.
            IntPtr[] nativeInterfaces = new IntPtr[systemInterfaces.Count];
            for (int i = 0; i < nativeInterfaces.Length; i++)
            {
                nativeInterfaces[i] = (IntPtr)systemInterfaces[i].op_Implicit();
            }
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaNetworkProxy_SetSystemInterfaces((ushort)SessionID, (uint)TargetONo, nativeInterfaces);
            // Only raw pointers went to native code, so the list, and through it its items, is
            // held reachable until the call has returned.
            GC.KeepAlive(systemInterfaces);
            return (OcaStatus)(byte)status;
        }
    }

    public partial class OcaMediaClockProxy
    {
        public unsafe OcaStatus GetRate(out OcaMediaClockRate rate)
        {
            global::OcaNative.OcaMediaClockRate* nativeRate;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaMediaClockProxy_GetRate((ushort)SessionID, (uint)TargetONo, out nativeRate);
            // Unlike the list getters, a missing native rate leaves rate null, so callers must
            // check it as well as the status.
            rate = (null != nativeRate) ? (OcaMediaClockRate)nativeRate : null;
            return (OcaStatus)(byte)status;
        }

        public unsafe OcaStatus GetSupportedRates(out ReadOnlyCollection<OcaMediaClockRate> supportedRates)
        {
            global::OcaNative.NativeClockRateList* nativeRates;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaMediaClockProxy_GetSupportedRates((ushort)SessionID, (uint)TargetONo, out nativeRates);
            // No native list yields an empty collection rather than null, whatever the status.
            supportedRates = (null != nativeRates) ? MediaClockRateConverter.ConvertNativeToManaged(nativeRates) : new ReadOnlyCollection<OcaMediaClockRate>(new OcaMediaClockRate[0]);
            return (OcaStatus)(byte)status;
        }
    }
}
