/*
 * Wraps the native ARNI agent calls for one session as OCA-typed methods, always aimed at the
 * agent's fixed object number. Getters pass the session and object number to the native layer and
 * wrap the native out values (ints, strings, string arrays) in OCA types. They return the native
 * status cast through a byte, so the framework status takes the same numeric value. Each configure
 * operation is split in two. A Begin method passes the settings, the inherited AsyncDelegate and a
 * caller context pointer, writes back a handle and reports only whether the send succeeded. The
 * matching End method, given that handle and the same session, returns the command's own status.
 * Getters and Begin methods end with GC.KeepAlive. Begin methods send null OcaString arguments as
 * empty text through Text.
 */
namespace Ixdalin.Omneo
{
    using System;
    using System.Collections.ObjectModel;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Ixdalin.Omneo.DataTypes;

    /// <summary>
    /// Proxy for the ARNI agent of an ARNI device, addressed by session; the agent has a fixed object number on
    /// every ARNI. Get methods return the device's settings at once. Each Begin method sends one group of settings
    /// and returns whether the command was sent; the response arrives through ResponseReceived with the handle, and
    /// the matching End method collects its status.
    /// </summary>
    public class OmneoArniAgentProxy : Oca.Occ.Proxies.Agents.OcaAgentProxy
    {
        /// <summary>
        /// Object number of the ARNI agent on an ARNI device.
        /// </summary>
        private const uint ARNI_AGENT_ONO = 0x10000;

        /// <summary>
        /// Only the session varies between instances; the base proxy is always given ARNI_AGENT_ONO
        /// as its target.
        /// </summary>
        public OmneoArniAgentProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID) :
                base(sessionID, (Oca.Occ.DataTypes.Framework.OcaONo)ARNI_AGENT_ONO)
        {
        }

        /// <summary>
        /// Locks the ARNI agent for this controller; Locked when another controller holds it.
        /// </summary>
        public new Oca.Occ.DataTypes.Framework.OcaStatus Lock()
        {
            // Declared with new, so this hides the base Lock instead of overriding it; a call
            // through an OcaAgentProxy reference runs the base method, not this native call.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.Lock((ushort)this.SessionID, (uint)this.TargetONo);
            // Keeps this proxy reachable until the native call has returned; without it the proxy
            // could be collected during the call, because it is no longer referenced after
            // SessionID and TargetONo are read.
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Hides the base Unlock the same way Lock does, so the native unlock runs only when called
        /// through this type.
        /// </summary>
        public new Oca.Occ.DataTypes.Framework.OcaStatus Unlock()
        {
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.Unlock((ushort)this.SessionID, (uint)this.TargetONo);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus GetClassIdentification(out Oca.Occ.DataTypes.Framework.OcaClassIdentification classIdentification)
        {
            ushort[] classID;
            ushort classVersion;
            // The native layer returns the class ID as a flat array of 16-bit fields plus a
            // separate version number.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetClassIdentification((ushort)this.SessionID, (uint)this.TargetONo, out classID, out classVersion);
            // Builds the identification before looking at returnvalue, so the out value is filled
            // even on a failed status; callers should check the status first.
            classIdentification = new Oca.Occ.DataTypes.Framework.OcaClassIdentification(
                new Oca.Occ.DataTypes.Framework.OcaClassID(Array.ConvertAll(classID, field => (OcaUint16)field)), (Oca.Occ.DataTypes.Framework.OcaClassVersionNumber)classVersion);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Reads all eight general settings in one native call; BeginConfigureGeneral takes the
        /// same values in the same order.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetGeneralConfiguration(out Ixdalin.Omneo.DataTypes.OmneoArniDeviceType deviceType, out OcaString hostName, out OcaString ipAddress,
            out OcaString subnetMask, out OcaString defaultGateway, out OcaString redundantIpAddress, out OcaString redundantSubnetMask, out OcaString dnsDomain)
        {
            int type;
            string host, ip, mask, gateway, redundantIp, redundantMask, domain;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetGeneralConfiguration((ushort)this.SessionID, (uint)this.TargetONo, out type,
                out host, out ip, out mask, out gateway, out redundantIp, out redundantMask, out domain);
            // Casts the native int without a range check, so a number the enum doesn't name
            // becomes an undefined OmneoArniDeviceType value.
            deviceType = (Ixdalin.Omneo.DataTypes.OmneoArniDeviceType)type;
            // Every string out value is wrapped in an OcaString, whatever the returned status.
            hostName = new OcaString(host);
            ipAddress = new OcaString(ip);
            subnetMask = new OcaString(mask);
            defaultGateway = new OcaString(gateway);
            redundantIpAddress = new OcaString(redundantIp);
            redundantSubnetMask = new OcaString(redundantMask);
            dnsDomain = new OcaString(domain);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Returns the DNS subnet, its mask and the parent DNS address that the device reports.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetDnsConfiguration(out OcaString dnsIpSubnet, out OcaString dnsSubnetMask, out OcaString dnsParentIpAddress)
        {
            string subnet, mask, parent;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetDnsConfiguration((ushort)this.SessionID, (uint)this.TargetONo, out subnet, out mask, out parent);
            dnsIpSubnet = new OcaString(subnet);
            dnsSubnetMask = new OcaString(mask);
            dnsParentIpAddress = new OcaString(parent);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// The two addresses bound the DHCP lease range, and the flag reports whether DHCP is on.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetDhcpConfiguration(out OcaBoolean enabled, out OcaString startAddress, out OcaString endAddress)
        {
            bool on;
            string start, end;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetDhcpConfiguration((ushort)this.SessionID, (uint)this.TargetONo, out on, out start, out end);
            // The native bool is converted implicitly to OcaBoolean; the ushort out values in the
            // IGMP and CARP getters convert to OcaUint16 the same way.
            enabled = on;
            startAddress = new OcaString(start);
            endAddress = new OcaString(end);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Version and interval are the IGMP querier settings, returned as raw 16-bit numbers.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetIgmpConfiguration(out OcaBoolean enabled, out OcaUint16 version, out OcaUint16 interval)
        {
            bool on;
            ushort querierVersion, querierInterval;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetIgmpConfiguration((ushort)this.SessionID, (uint)this.TargetONo, out on, out querierVersion, out querierInterval);
            enabled = on;
            version = querierVersion;
            interval = querierInterval;
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Returns the CARP flag, the virtual host id and the shared address, the same three values
        /// BeginConfigureCarp sends.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetCarpConfiguration(out OcaBoolean enabled, out OcaUint16 virtualHostId, out OcaString sharedIpAddress)
        {
            bool on;
            ushort hostId;
            string shared;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetCarpConfiguration((ushort)this.SessionID, (uint)this.TargetONo, out on, out hostId, out shared);
            enabled = on;
            virtualHostId = hostId;
            sharedIpAddress = new OcaString(shared);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus GetDiagnosticsViewEnabled(out OcaBoolean enabled)
        {
            bool on;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetDiagnosticsViewEnabled((ushort)this.SessionID, (uint)this.TargetONo, out on);
            enabled = on;
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Returns two lists: single unicast devices as plain address strings, and redundant sets
        /// rebuilt from a flat string array.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus GetUnicastDevices(out ReadOnlyCollection<OcaString> singleDevices, out ReadOnlyCollection<Ixdalin.Omneo.DataTypes.OmneoRedundantUnicastDevice> redundantDevices)
        {
            string[] singles, redundants;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetUnicastDevices((ushort)this.SessionID, (uint)this.TargetONo, out singles, out redundants);
            // Each single address becomes one OcaString, in native order.
            singleDevices = Array.AsReadOnly(Array.ConvertAll(singles, address => new OcaString(address)));
            // The redundant sets come as (virtual address, first device, second device) triples.
            Ixdalin.Omneo.DataTypes.OmneoRedundantUnicastDevice[] sets = new Ixdalin.Omneo.DataTypes.OmneoRedundantUnicastDevice[redundants.Length / 3];
            // Integer division drops an incomplete trailing triple. For example, 7 strings give 7
            // / 3 = 2 sets, built from indices 0 to 5, and the seventh string is ignored.
            for (int i = 0; i < sets.Length; i++)
            {
                // For i = 1 this reads redundants[3], [4] and [5] as the virtual address, first
                // device and second device.
                sets[i] = new Ixdalin.Omneo.DataTypes.OmneoRedundantUnicastDevice(new OcaString(redundants[3 * i]), new OcaString(redundants[3 * i + 1]), new OcaString(redundants[3 * i + 2]));
            }
            redundantDevices = Array.AsReadOnly(sets);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus GetSubdomainList(out ReadOnlyCollection<Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain> subdomains)
        {
            string[] pairs;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.GetSubdomainList((ushort)this.SessionID, (uint)this.TargetONo, out pairs);
            // The subdomains come as (IP address, subdomain) pairs.
            Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain[] list = new Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain[pairs.Length / 2];
            // As with the unicast triples, an odd trailing string is dropped. Five strings give 5
            // / 2 = 2 subdomains, from indices 0–1 and 2–3.
            for (int i = 0; i < list.Length; i++)
            {
                // Index 2*i is the IP address and 2*i+1 the subdomain; for i = 1 that is pairs[2]
                // and pairs[3].
                list[i] = new Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain(new OcaString(pairs[2 * i]), new OcaString(pairs[2 * i + 1]));
            }
            subdomains = Array.AsReadOnly(list);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Returns the ARNI to its factory settings; the ARNI restarts, so the session ends.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus ResetToDefault()
        {
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.ResetToDefault((ushort)this.SessionID, (uint)this.TargetONo);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)returnvalue;
        }

        /// <summary>
        /// Returns true only when the native status is OK; every other status collapses to false,
        /// and the specific reason is lost. handle is written either way, but it is meaningful only
        /// after a true result.
        /// </summary>
        public unsafe bool BeginConfigureIgmp(bool enabled, OcaUint16 version, OcaUint16 interval, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureIgmp((ushort)this.SessionID, (uint)this.TargetONo, enabled, version, interval,
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// Sends the same three CARP values that GetCarpConfiguration reads back.
        /// </summary>
        public unsafe bool BeginConfigureCarp(bool enabled, OcaUint16 virtualHostId, OcaString sharedIpAddress, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureCarp((ushort)this.SessionID, (uint)this.TargetONo, enabled, virtualHostId,
                Text(sharedIpAddress), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// Runs all seven addresses through Text, so any of them left null is sent as empty text.
        /// </summary>
        public unsafe bool BeginConfigureDhcp(bool enabled, OcaString peerIpAddress, OcaString subnet, OcaString subnetMask, OcaString serverIpAddress,
            OcaString defaultGateway, OcaString startAddress, OcaString endAddress, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureDhcp((ushort)this.SessionID, (uint)this.TargetONo, enabled, Text(peerIpAddress),
                Text(subnet), Text(subnetMask), Text(serverIpAddress), Text(defaultGateway), Text(startAddress), Text(endAddress), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// The redundancy flag comes first; the five DNS strings follow as text, null becoming
        /// empty.
        /// </summary>
        public unsafe bool BeginConfigureDns(bool redundancy, OcaString dnsDomain, OcaString dnsIpSubnet, OcaString dnsSubnetMask, OcaString peerIpAddress,
            OcaString parentIpAddress, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureDns((ushort)this.SessionID, (uint)this.TargetONo, redundancy, Text(dnsDomain),
                Text(dnsIpSubnet), Text(dnsSubnetMask), Text(peerIpAddress), Text(parentIpAddress), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// The password hash is sent exactly as given; nothing is hashed or checked here.
        /// </summary>
        public unsafe bool BeginConfigureDiagnosticsView(bool enabled, OcaString userName, OcaString passwordHash, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureDiagnosticsView((ushort)this.SessionID, (uint)this.TargetONo, enabled,
                Text(userName), Text(passwordHash), this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        public unsafe bool BeginConfigureGeneral(Ixdalin.Omneo.DataTypes.OmneoArniDeviceType deviceType, OcaString hostName, OcaString ipAddress, OcaString subnetMask,
            OcaString defaultGateway, OcaString redundantIpAddress, OcaString redundantSubnetMask, OcaString dnsDomain, out OcaUint32 handle, IntPtr context)
        {
            uint nativeHandle;
            // The device type goes out as its int value, the reverse of the cast in
            // GetGeneralConfiguration.
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.ArniAgentNative.BeginConfigureGeneral((ushort)this.SessionID, (uint)this.TargetONo, (int)deviceType,
                Text(hostName), Text(ipAddress), Text(subnetMask), Text(defaultGateway), Text(redundantIpAddress), Text(redundantSubnetMask), Text(dnsDomain),
                this.AsyncDelegate, (void*)context, out nativeHandle);
            handle = nativeHandle;
            System.GC.KeepAlive(this);
            return global::OcaNative.OcaStatus.OK == returnvalue;
        }

        /// <summary>
        /// Needs only the session and the handle from BeginConfigureIgmp, not the object number.
        /// Unlike the Begin methods, the End methods call no GC.KeepAlive.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureIgmp(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureIgmp((ushort)this.SessionID, (uint)handle);
        }

        /// <summary>
        /// Takes the handle from BeginConfigureCarp; a handle from another Begin method belongs to
        /// another operation.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureCarp(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureCarp((ushort)this.SessionID, (uint)handle);
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureDhcp(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureDhcp((ushort)this.SessionID, (uint)handle);
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureDns(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureDns((ushort)this.SessionID, (uint)handle);
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureDiagnosticsView(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureDiagnosticsView((ushort)this.SessionID, (uint)handle);
        }

        /// <summary>
        /// Collects the status of the command started by BeginConfigureGeneral.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndConfigureGeneral(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.ArniAgentNative.EndConfigureGeneral((ushort)this.SessionID, (uint)handle);
        }

        /// <summary>
        /// Shared by every Begin method to turn an OcaString argument into the native string.
        /// </summary>
        private static string Text(OcaString value)
        {
            // The cast to object makes this a reference null check that skips any == operator
            // OcaString may define; null becomes string.Empty.
            return (null == (object)value) ? string.Empty : value.Value;
        }
    }
}
