/*
 * Enumerates this computer's usable IPv4 network adapters once and caches them as NetworkInfo,
 * keyed by IPv4 interface index. GetNetworkIP4Interfaces builds the cache on its first call and
 * returns the same dictionary afterwards, so adapter changes after that point are not picked up.
 * GetDnsSuffix reads only that cache, so it returns "local" until the enumeration has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public static class NetworkInterfaces
    {
        private static readonly string LOCAL = "local";
        /// <summary>
        /// Null means the adapters have not been enumerated yet; an empty dictionary means
        /// enumeration ran and found no qualifying adapter.
        /// </summary>
        private static Dictionary<uint, NetworkInfo> s_networkInterfaces = null;

        public static Dictionary<uint, NetworkInfo> GetNetworkIP4Interfaces()
        {
            if (s_networkInterfaces == null)
            {
                s_networkInterfaces = new Dictionary<uint, NetworkInfo>();
                // init list of network interfaces of this pc,
                // no loopback or down interfaces are used
                System.Net.NetworkInformation.NetworkInterface[] networkInterfaces =
                        System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaces)
                {
                    // Keeps adapters that are up, are not loopback and report IPv4 support; the
                    // others are skipped without logging.
                    if (OperationalStatus.Up == networkInterface.OperationalStatus &&
                        NetworkInterfaceType.Loopback != networkInterface.NetworkInterfaceType &&
                        networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                    {
                        IPInterfaceProperties properties = networkInterface.GetIPProperties();
                        IPv4InterfaceProperties ip4Properties = null;
                        if (properties != null)
                        {
                            // The IPv4 properties supply Index, which becomes the dictionary key
                            // that GetDnsSuffix later looks up.
                            ip4Properties = properties.GetIPv4Properties();
                        }
                        if (ip4Properties != null)
                        {
                            UnicastIPAddressInformationCollection unicast =
                                    networkInterface.GetIPProperties().UnicastAddresses;
                            if (unicast != null)
                            {
                                bool hasIpv4 = false;
                                // Only the presence of an IPv4 unicast address matters; the loop
                                // stops at the first one and does not store the address.
                                foreach (UnicastIPAddressInformation add in unicast)
                                {
                                    if (add.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                    {
                                        //Assume that every first connected IP4 address is enough for Omneo ocp1 network
                                        hasIpv4 = true;
                                        break;
                                    }
                                }
                                if (hasIpv4)
                                {
                                    // For index 12, the description starts with "12, " followed by
                                    // the adapter's description and name, separated by commas.
                                    String description = $"{ip4Properties.Index}, {networkInterface.Description}, {networkInterface.Name}";
                                    String dnsSuffix = networkInterface.GetIPProperties().DnsSuffix;
                                    Console.WriteLine("Network interface found {0}, dnsSuffix: {1}", description, dnsSuffix);
                                    // Add throws ArgumentException if the index is already
                                    // present.
                                    s_networkInterfaces.Add((uint)ip4Properties.Index, new NetworkInfo(description, dnsSuffix));
                                }
                            }
                        }
                    }
                }
            }
            return s_networkInterfaces;
        }

        public static string GetDnsSuffix(uint? interfaceIndex)
        {
            // A null index, an index missing from the cache, or a cache that has not been built
            // all lead to "local".
            if (interfaceIndex.HasValue)
            {
                if (s_networkInterfaces != null && s_networkInterfaces.ContainsKey(interfaceIndex.Value))
                {
                    return s_networkInterfaces[interfaceIndex.Value].DnsSuffix;
                }
            }
            return LOCAL;
        }
    }
}
