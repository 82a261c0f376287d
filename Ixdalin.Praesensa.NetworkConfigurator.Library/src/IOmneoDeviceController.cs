namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    using System.Collections.Generic;
    using System.Net.Sockets;

    /// <summary>
    /// Indicates which operation being performed
    /// </summary>
    public enum DeviceUpdateEnum
    {
        /// <summary>
        /// Returned by SetDeviceParameters when the new network settings were applied to the
        /// device.
        /// </summary>
        Ok,
        /// <summary>
        /// The device could not be reached, so no settings were applied.
        /// </summary>
        ConnectionFailure,
        /// <summary>
        /// The supplied network settings were rejected, so the device keeps its previous
        /// configuration.
        /// </summary>
        InvalidParameter,
        /// <summary>
        /// The settings were sent, but resetting the device so that they take effect did not
        /// succeed.
        /// </summary>
        ResetFailure,
        /// <summary>
        /// Spelling of InvalidParameter used by the GUI.
        /// </summary>
        INVALID_INPUT = InvalidParameter,
        /// <summary>
        /// Spelling of Ok used by the GUI.
        /// </summary>
        SUCCESS = Ok,
    }

    /// <summary>
    /// Discovers devices on one network interface, with or without security, and applies network
    /// settings to them. Initialize is called before scanning, and Shutdown stops the services it
    /// started. Each scan method takes the interface to use, where null leaves the choice open, and
    /// a DNS suffix that identifies the device or image.
    /// </summary>
    public interface IOmneoDeviceController
    {
        /// <summary>
        /// To initialize the controller
        /// </summary>
        void Initialize();

        /// <summary>
        /// Shut down method to stop the services running inside the OmneoDeviceController
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Method to start Omneo discovery.
        /// </summary>
        /// <param name="networkInterfaceToUse">Network interface to use for the discovery</param>
        /// <param name="dnsSuffix">DNS suffix to uniquely identify a device or image</param>
        void StartScanUnsecure(uint? networkInterfaceToUse, string dnsSuffix);

        /// <summary>
        /// Method to scan devices with default security settings.
        /// </summary>
        /// <param name="networkInterfaceToUse">Network interface to use for the discovery</param>
        /// <param name="dnsSuffix">DNS suffix to uniquely identify a device or image</param>
        void StartScanSecureDefault(uint? networkInterfaceToUse, string dnsSuffix);

        /// <summary>
        /// Omneo discovery with security.
        /// Send the scan request with search parameters based on the secureIdentity AVIOM string.
        /// Also, use the passPhrase to authenticate the discovered devices.
        /// </summary>
        /// <param name="networkInterfaceToUse">Network interface to use for the discovery</param>
        /// <param name="dnsSuffix">DNS suffix to uniquely identify a device or image</param>
        /// <param name="secureIdentity">AVIOM string for search parameters</param>
        /// <param name="passPhrase">password for authentication</param>
        void StartScanSecure(uint? networkInterfaceToUse, string dnsSuffix, string secureIdentity, string passPhrase);

        /// <summary>
        /// Method to stop the scanning of the devices on network
        /// </summary>
        void StopScan();

        /// <summary>
        /// Sets the device parameters.
        /// </summary>
        /// <param name="connectInfo">The connect information.</param>
        /// <param name="networkInterfaces">The network information to apply to the device.</param>
        /// <returns>DeviceUpdateEnum indicating which operation is being performed.</returns>
        DeviceUpdateEnum SetDeviceParameters(ConnectInfo connectInfo, List<NetworkInterface> networkInterfaces);

        /// <summary>
        /// Raised when the info of a device was read.
        /// </summary>
        event System.EventHandler<DeviceInfoReceivedEventArgs> DeviceInfoReceived;
    }
}
