using System;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// The part of the upload manager the uploaders use: what discovery knows of a device,
    /// service browsers, connecting and re-confirming services.
    /// </summary>
    public interface IFirmwareUploadManager
    {
        /// <summary>
        /// A device was added to or removed from discovery
        /// </summary>
        event EventHandler<DiscoveredDeviceEventArgs> DeviceDiscovered;

        /// <summary>
        /// A device in fail-safe (bootloader) mode was added or removed
        /// </summary>
        event EventHandler<DiscoveredDeviceEventArgs> FailsafeDeviceDiscovered;

        /// <summary>
        /// The PSK identity used for secure connections
        /// </summary>
        string PskIdentity { get; }

        /// <summary>
        /// The registration type the device was last discovered with
        /// </summary>
        string GetDeviceRegistrationType(string hostName);

        /// <summary>
        /// The domain the device was last discovered in
        /// </summary>
        string GetDeviceDomainName(string hostName);

        /// <summary>
        /// The port the device was last discovered with
        /// </summary>
        ushort GetDevicePort(string hostName);

        /// <summary>
        /// The service browser for a registration type and domain (an OmneoServiceBrowser for OCA,
        /// an IServiceBrowser for OCP)
        /// </summary>
        object GetServiceBrowser(string registrationType, string domainName);

        /// <summary>
        /// Ask discovery to re-confirm a device's service, so it is reported again when it is back
        /// </summary>
        void ReconfirmService(string hostName, string registrationType, string domainName);

        /// <summary>
        /// Make an OCA connection to a device
        /// </summary>
        OcaSessionID Connect(string hostName, int port, SocketNetworkProtocolType protocolType, OmneoServiceBrowser serviceBrowser,
                             string deviceName, bool secure, string pskIdentity);
    }
}
