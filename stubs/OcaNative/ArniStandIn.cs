// Stand-in for the ARNI agent of the simulated ARNI devices:
// the native functions behind Ixdalin.Omneo.OmneoArniAgentProxy. The settings of an ARNI are the attributes
// of its <arni> element in the device data file (DeviceNetwork); reads return them, configure commands write them
// and answer asynchronously through the proxy's callback, a reset to default restores the factory settings and
// brings the device back at its factory address. A device whose <arni> element says locked="true" is locked by
// another controller.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace OcaNative
{
    public static unsafe class ArniAgentNative
    {
        /// <summary>The device types as the agent numbers them (OmneoArniDeviceType).</summary>
        private static readonly string[] s_deviceTypes = { "Invalid", "Standard", "Enterprise", "EnterpriseMultipleSubnet" };

        /// <summary>The settings an ARNI has when it leaves the factory (and after a reset to default).</summary>
        private static readonly Dictionary<string, string> s_factorySettings = new Dictionary<string, string>
        {
            { "hostName", "Ixdalin-arni" }, { "ipAddress", "192.168.0.1" }, { "subnetMask", "255.255.252.0" },
            { "defaultGateway", "192.168.3.254" }, { "redundantIpAddress", "192.168.0.1" }, { "redundantSubnetMask", "255.255.252.0" },
            { "dnsDomain", "subnet1.ixdalin.dalrenex" }, { "dnsIpSubnet", "192.168.0.0" }, { "dnsSubnetMask", "255.255.0.0" },
            { "dnsParentIpAddress", "0.0.0.0" }, { "dhcpEnabled", "true" }, { "dhcpStartAddress", "192.168.0.10" },
            { "dhcpEndAddress", "192.168.3.253" }, { "igmpEnabled", "false" }, { "igmpVersion", "3" }, { "igmpInterval", "120" },
            { "carpEnabled", "false" }, { "carpVirtualHostId", "0" }, { "carpSharedIpAddress", "0.0.0.0" },
            { "diagnosticsViewEnabled", "false" }, { "diagnosticsUserName", "" }, { "diagnosticsPasswordHash", "" }
        };

        /// <summary>The class of the ARNI agent (OmneoArniAgent.ClassID) when the device data names no other.</summary>
        public const string ArniAgentClassID = "1.2.40963";

        /// <summary>Milliseconds before the answer to a configure command arrives.</summary>
        public static int AnswerDelayMilliseconds = 30;

        private static readonly object s_lock = new object();
        private static readonly Dictionary<SimulatedDevice, ushort> s_lockOwners = new Dictionary<SimulatedDevice, ushort>();
        private static readonly Dictionary<uint, OcaStatus> s_answers = new Dictionary<uint, OcaStatus>();
        private static uint s_lastHandle = 0x40000000;

        private static SimulatedDevice Arni(ushort sessionID)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            return (null != device && null != device.Arni) ? device : null;
        }

        private static string Get(SimulatedDevice device, string name)
        {
            lock (s_lock)
            {
                XAttribute attribute = device.Arni.Attribute(name);
                if (null != attribute)
                {
                    return attribute.Value;
                }
                if ("ipAddress" == name)
                {
                    return device.Address;
                }
                string value;
                return s_factorySettings.TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        private static void Set(SimulatedDevice device, string name, object value)
        {
            string text = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            lock (s_lock)
            {
                device.Arni.SetAttributeValue(name, text);
            }
        }

        private static bool Bool(SimulatedDevice device, string name)
        {
            return "true" == Get(device, name).ToLowerInvariant();
        }

        private static ushort UInt16(SimulatedDevice device, string name)
        {
            return ushort.Parse(Get(device, name), CultureInfo.InvariantCulture);
        }

        private static string[] List(SimulatedDevice device, string element, params string[] attributes)
        {
            lock (s_lock)
            {
                return device.Arni.Elements(element).SelectMany(e => attributes.Select(a => (string)e.Attribute(a) ?? string.Empty)).ToArray();
            }
        }

        // -------------------------------------------------------------------------------------------------------
        // Lock and identification

        public static OcaStatus Lock(ushort sessionID, uint targetONo)
        {
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                ushort owner;
                if (Bool(device, "locked") ||
                    (s_lockOwners.TryGetValue(device, out owner) && owner != sessionID && null != DeviceNetwork.Session(owner)))
                {
                    return OcaStatus.Locked;
                }
                s_lockOwners[device] = sessionID;
                return OcaStatus.OK;
            }
        }

        public static OcaStatus Unlock(ushort sessionID, uint targetONo)
        {
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                ushort owner;
                if (s_lockOwners.TryGetValue(device, out owner) && owner == sessionID)
                {
                    s_lockOwners.Remove(device);
                }
                return OcaStatus.OK;
            }
        }

        /// <summary>The class of the object the session's device answers with: classId="1.2.2.x..." and classVersion.</summary>
        public static OcaStatus GetClassIdentification(ushort sessionID, uint targetONo, out ushort[] classID, out ushort classVersion)
        {
            classID = new ushort[0];
            classVersion = 0;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            string text = Get(device, "classId");
            classID = (string.IsNullOrEmpty(text) ? ArniAgentClassID : text).Split('.').Select(f => ushort.Parse(f, CultureInfo.InvariantCulture)).ToArray();
            string version = Get(device, "classVersion");
            classVersion = string.IsNullOrEmpty(version) ? (ushort)1 : ushort.Parse(version, CultureInfo.InvariantCulture);
            return OcaStatus.OK;
        }

        // -------------------------------------------------------------------------------------------------------
        // Reads

        public static OcaStatus GetGeneralConfiguration(ushort sessionID, uint targetONo, out int deviceType, out string hostName, out string ipAddress,
            out string subnetMask, out string defaultGateway, out string redundantIpAddress, out string redundantSubnetMask, out string dnsDomain)
        {
            deviceType = 0;
            hostName = ipAddress = subnetMask = defaultGateway = redundantIpAddress = redundantSubnetMask = dnsDomain = string.Empty;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            deviceType = Math.Max(0, Array.IndexOf(s_deviceTypes, Get(device, "type")));
            hostName = Get(device, "hostName");
            ipAddress = device.Address;
            subnetMask = Get(device, "subnetMask");
            defaultGateway = Get(device, "defaultGateway");
            redundantIpAddress = Get(device, "redundantIpAddress");
            redundantSubnetMask = Get(device, "redundantSubnetMask");
            dnsDomain = Get(device, "dnsDomain");
            // A Standard or Enterprise ARNI serves the fixed subdomain "parent"; the one it was given is ignored.
            if ((1 == deviceType || 2 == deviceType) && dnsDomain.Contains("."))
            {
                dnsDomain = "parent" + dnsDomain.Substring(dnsDomain.IndexOf('.'));
            }
            return OcaStatus.OK;
        }

        public static OcaStatus GetDnsConfiguration(ushort sessionID, uint targetONo, out string dnsIpSubnet, out string dnsSubnetMask, out string dnsParentIpAddress)
        {
            dnsIpSubnet = dnsSubnetMask = dnsParentIpAddress = string.Empty;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            dnsIpSubnet = Get(device, "dnsIpSubnet");
            dnsSubnetMask = Get(device, "dnsSubnetMask");
            dnsParentIpAddress = Get(device, "dnsParentIpAddress");
            return OcaStatus.OK;
        }

        public static OcaStatus GetDhcpConfiguration(ushort sessionID, uint targetONo, out bool enabled, out string startAddress, out string endAddress)
        {
            enabled = false;
            startAddress = endAddress = string.Empty;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            enabled = Bool(device, "dhcpEnabled");
            startAddress = Get(device, "dhcpStartAddress");
            endAddress = Get(device, "dhcpEndAddress");
            return OcaStatus.OK;
        }

        public static OcaStatus GetIgmpConfiguration(ushort sessionID, uint targetONo, out bool enabled, out ushort version, out ushort interval)
        {
            enabled = false;
            version = interval = 0;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            enabled = Bool(device, "igmpEnabled");
            version = UInt16(device, "igmpVersion");
            interval = UInt16(device, "igmpInterval");
            return OcaStatus.OK;
        }

        public static OcaStatus GetCarpConfiguration(ushort sessionID, uint targetONo, out bool enabled, out ushort virtualHostId, out string sharedIpAddress)
        {
            enabled = false;
            virtualHostId = 0;
            sharedIpAddress = string.Empty;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            enabled = Bool(device, "carpEnabled");
            virtualHostId = UInt16(device, "carpVirtualHostId");
            sharedIpAddress = Get(device, "carpSharedIpAddress");
            return OcaStatus.OK;
        }

        public static OcaStatus GetDiagnosticsViewEnabled(ushort sessionID, uint targetONo, out bool enabled)
        {
            enabled = false;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            enabled = Bool(device, "diagnosticsViewEnabled");
            return OcaStatus.OK;
        }

        /// <summary>
        /// The unicast ARNIs the device knows: its &lt;single ip=""/&gt; elements, and its &lt;redundant virtual="" ip1="" ip2=""/&gt;
        /// elements as a flat list of triples; without those, the CARP pair it was configured into.
        /// </summary>
        public static OcaStatus GetUnicastDevices(ushort sessionID, uint targetONo, out string[] singleDevices, out string[] redundantDevices)
        {
            singleDevices = redundantDevices = new string[0];
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            singleDevices = List(device, "single", "ip");
            redundantDevices = List(device, "redundant", "virtual", "ip1", "ip2");
            // A device the tool made one half of a CARP pair knows that pair, itself first.
            string peer = Get(device, "peerIpAddress");
            if (0 == singleDevices.Length + redundantDevices.Length && Bool(device, "carpEnabled") && "" != peer && "0.0.0.0" != peer)
            {
                redundantDevices = new[] { Get(device, "carpSharedIpAddress"), device.Address, peer };
            }
            return OcaStatus.OK;
        }

        /// <summary>The DNS subdomains the device serves: its &lt;subdomain ip="" name=""/&gt; elements as a flat list of pairs.</summary>
        public static OcaStatus GetSubdomainList(ushort sessionID, uint targetONo, out string[] subdomains)
        {
            subdomains = new string[0];
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            subdomains = List(device, "subdomain", "ip", "name");
            return OcaStatus.OK;
        }

        // -------------------------------------------------------------------------------------------------------
        // Reset

        /// <summary>
        /// Restores the factory settings; the device then restarts: its sessions end and it comes back at its factory
        /// address.
        /// </summary>
        public static OcaStatus ResetToDefault(ushort sessionID, uint targetONo)
        {
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                // The kind of unit (ARNI-E or ARNI-S) and its agent class stay; every setting returns to the factory value.
                string type = Get(device, "type");
                string classID = Get(device, "classId");
                string classVersion = Get(device, "classVersion");
                device.Arni.RemoveAttributes();
                device.Arni.RemoveNodes();
                device.Arni.SetAttributeValue("type", "Enterprise" == type ? type : "EnterpriseMultipleSubnet");
                device.Arni.SetAttributeValue("classId", string.IsNullOrEmpty(classID) ? null : classID);
                device.Arni.SetAttributeValue("classVersion", string.IsNullOrEmpty(classVersion) ? null : classVersion);
                s_lockOwners.Remove(device);
            }
            device.AddressAfterReset = s_factorySettings["ipAddress"];
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(AnswerDelayMilliseconds);
                DeviceNetwork.Reset(device);
            });
            return OcaStatus.OK;
        }

        // -------------------------------------------------------------------------------------------------------
        // Configure commands: applied at once, answered AnswerDelayMilliseconds later through the proxy's callback.

        private static OcaStatus Begin(ushort sessionID, IAsyncDelegate* asyncDelegate, void* context, out uint handle, Action<SimulatedDevice> apply)
        {
            handle = 0;
            SimulatedDevice device = Arni(sessionID);
            if (null == device)
            {
                return OcaStatus.BadONo;
            }
            ushort owner;
            OcaStatus status;
            lock (s_lock)
            {
                status = (s_lockOwners.TryGetValue(device, out owner) && owner == sessionID) ? OcaStatus.OK : OcaStatus.Locked;
                handle = ++s_lastHandle;
            }
            if (OcaStatus.OK == status)
            {
                apply(device);
            }
            uint answered = handle;
            IntPtr answerContext = (IntPtr)context;
            CommandCallbackDelegate callback = ProxyCallbackOf((IntPtr)asyncDelegate);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(AnswerDelayMilliseconds);
                lock (s_answers)
                {
                    s_answers[answered] = status;
                }
                if (null != callback)
                {
                    callback(answered, (void*)answerContext);
                }
            });
            return OcaStatus.OK;
        }

        /// <summary>The callback the proxy registered with DeviceNetwork under the key its async delegate points at.</summary>
        private static CommandCallbackDelegate ProxyCallbackOf(IntPtr key)
        {
            System.Collections.IDictionary callbacks = (System.Collections.IDictionary)typeof(DeviceNetwork)
                .GetField("s_proxyCallbacks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (callbacks)
            {
                object entry = callbacks.Contains(key) ? callbacks[key] : null;
                return null == entry ? null : (CommandCallbackDelegate)entry.GetType().GetField("Callback").GetValue(entry);
            }
        }

        private static OcaStatus End(uint handle)
        {
            lock (s_answers)
            {
                OcaStatus status;
                if (!s_answers.TryGetValue(handle, out status))
                {
                    return OcaStatus.InvalidRequest;
                }
                s_answers.Remove(handle);
                return status;
            }
        }

        public static OcaStatus BeginConfigureIgmp(ushort sessionID, uint targetONo, bool enabled, ushort version, ushort interval,
            IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "igmpEnabled", enabled);
                Set(device, "igmpVersion", version);
                Set(device, "igmpInterval", interval);
            });
        }

        public static OcaStatus BeginConfigureCarp(ushort sessionID, uint targetONo, bool enabled, ushort virtualHostId, string sharedIpAddress,
            IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "carpEnabled", enabled);
                Set(device, "carpVirtualHostId", virtualHostId);
                Set(device, "carpSharedIpAddress", sharedIpAddress);
            });
        }

        public static OcaStatus BeginConfigureDhcp(ushort sessionID, uint targetONo, bool enabled, string peerIpAddress, string subnet, string subnetMask,
            string serverIpAddress, string defaultGateway, string startAddress, string endAddress, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "dhcpEnabled", enabled);
                Set(device, "peerIpAddress", peerIpAddress);
                Set(device, "dhcpStartAddress", startAddress);
                Set(device, "dhcpEndAddress", endAddress);
            });
        }

        public static OcaStatus BeginConfigureDns(ushort sessionID, uint targetONo, bool redundancy, string dnsDomain, string dnsIpSubnet, string dnsSubnetMask,
            string peerIpAddress, string parentIpAddress, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "dnsIpSubnet", dnsIpSubnet);
                Set(device, "dnsSubnetMask", dnsSubnetMask);
                Set(device, "dnsParentIpAddress", parentIpAddress);
            });
        }

        public static OcaStatus BeginConfigureDiagnosticsView(ushort sessionID, uint targetONo, bool enabled, string userName, string passwordHash,
            IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "diagnosticsViewEnabled", enabled);
                Set(device, "diagnosticsUserName", userName);
                Set(device, "diagnosticsPasswordHash", passwordHash);
            });
        }

        /// <summary>
        /// Applies the general settings; a new IP address takes effect as on the device: the links to the old address
        /// drop and the device answers at the new address a moment later.
        /// </summary>
        public static OcaStatus BeginConfigureGeneral(ushort sessionID, uint targetONo, int deviceType, string hostName, string ipAddress, string subnetMask,
            string defaultGateway, string redundantIpAddress, string redundantSubnetMask, string dnsDomain, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, asyncDelegate, context, out handle, device =>
            {
                Set(device, "type", s_deviceTypes[Math.Max(0, Math.Min(s_deviceTypes.Length - 1, deviceType))]);
                Set(device, "hostName", hostName);
                Set(device, "subnetMask", subnetMask);
                Set(device, "defaultGateway", defaultGateway);
                Set(device, "redundantIpAddress", redundantIpAddress);
                Set(device, "redundantSubnetMask", redundantSubnetMask);
                Set(device, "dnsDomain", dnsDomain);
                if (!string.Equals(device.Address, ipAddress, StringComparison.OrdinalIgnoreCase))
                {
                    device.AddressAfterReset = ipAddress;
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        Thread.Sleep(2 * AnswerDelayMilliseconds);
                        DeviceNetwork.Reset(device);
                    });
                }
            });
        }

        public static OcaStatus EndConfigureIgmp(ushort sessionID, uint handle) { return End(handle); }
        public static OcaStatus EndConfigureCarp(ushort sessionID, uint handle) { return End(handle); }
        public static OcaStatus EndConfigureDhcp(ushort sessionID, uint handle) { return End(handle); }
        public static OcaStatus EndConfigureDns(ushort sessionID, uint handle) { return End(handle); }
        public static OcaStatus EndConfigureDiagnosticsView(ushort sessionID, uint handle) { return End(handle); }
        public static OcaStatus EndConfigureGeneral(ushort sessionID, uint handle) { return End(handle); }
    }
}
