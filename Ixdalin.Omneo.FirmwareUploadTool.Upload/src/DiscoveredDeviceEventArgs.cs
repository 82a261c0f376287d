/*
 * Carries one discovery event for a device service: whether it was found or lost, with its name,
 * registration type, domain, host name, port and IP address.
 */
using System;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// A device service found or lost by discovery
    /// </summary>
    public class DiscoveredDeviceEventArgs : EventArgs
    {
        /// <summary>
        /// The values are stored exactly as given, with no checks; after construction they cannot
        /// change.
        /// </summary>
        public DiscoveredDeviceEventArgs(bool added, string name, string registrationType, string domainName, string hostName, ushort port, string hostIpAddress)
        {
            Added = added;
            Name = name;
            RegistrationType = registrationType;
            DomainName = domainName;
            HostName = hostName;
            Port = port;
            HostIpAddress = hostIpAddress;
        }

        /// <summary>
        /// True when the service was found, false when it was lost.
        /// </summary>
        public bool Added { get; private set; }

        public string Name { get; private set; }

        public string RegistrationType { get; private set; }

        public string DomainName { get; private set; }

        public string HostName { get; private set; }

        public ushort Port { get; private set; }

        public string HostIpAddress { get; private set; }
    }
}
