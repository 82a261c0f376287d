using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// A device found by discovery, with what the upload manager read from it.
    /// </summary>
    public class FirmwareUploadDevice
    {
        private readonly Dictionary<ushort, string> m_componentVersions = new Dictionary<ushort, string>();

        public FirmwareUploadDevice(string hostName)
        {
            HostName = hostName;
        }

        /// <summary>
        /// Service name the device registered with
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Host name of the device; the key of the device
        /// </summary>
        public string HostName { get; private set; }

        /// <summary>
        /// IP address the device was discovered with
        /// </summary>
        public string HostIpAddress { get; internal set; }

        /// <summary>
        /// Port of the registered service
        /// </summary>
        public ushort Port { get; internal set; }

        /// <summary>
        /// Registration type of the service (OCA, secure OCA, OCP or OCP bootloader)
        /// </summary>
        public string RegistrationType { get; internal set; }

        /// <summary>
        /// Domain of the service
        /// </summary>
        public string DomainName { get; internal set; }

        /// <summary>
        /// Model ID read from the device's model GUID; 0 when unknown
        /// </summary>
        public ulong ModelId { get; internal set; }

        /// <summary>
        /// Whether the service is currently registered
        /// </summary>
        public bool Online { get; internal set; }

        /// <summary>
        /// The component versions as read over OCA (empty for OCP devices)
        /// </summary>
        public ReadOnlyCollection<OcaVersion> OcaVersions { get; internal set; }

        /// <summary>
        /// The version of each component, as "major.minor.build"
        /// </summary>
        public ReadOnlyDictionary<ushort, string> ComponentVersions
        {
            get
            {
                lock (m_componentVersions)
                {
                    return new ReadOnlyDictionary<ushort, string>(new Dictionary<ushort, string>(m_componentVersions));
                }
            }
        }

        internal void SetComponentVersion(ushort component, string version)
        {
            lock (m_componentVersions)
            {
                m_componentVersions[component] = version;
            }
        }
    }
}
