using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// The <see cref="IArniController"/> interface specifies the interface required  to connect to and configure ARNI 
    /// devices on the network.  Configuration and control of an ARNI configuration is provided by this interface.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
                     Justification="Cant really implement Dispose on the interface")]
    [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces",
                     Justification="Interface designed to be derived from.")]
    public interface IArniController : IDisposable
    {
        /// <summary>
        /// This event is called when the status of an ARNI device changes to a new <see cref="ArniStatus"/>.
        /// </summary>
        event EventHandler<ArniDeviceConnectionChangedEventArgs> DeviceConnectionChanged;
        /// <summary>
        /// Identifies the Omneo Network ONo in which this instance is connected to.
        /// </summary>
        OcaONo NetworkONo
        {
            // Fixed for the controller's lifetime; the factory supplies it through
            // CreateArniController.
            get;
        }
        /// <summary>
        /// Registers an ARNI device at the given IP address, by creating a new connection with the device on
        /// this network.
        /// </summary>
        /// <param name="host">The IP address of the device to connect to.</param>
        void RegisterDevice(string host);
        /// <summary>
        /// Removes an ARNI device from this connection, by removing the existing connection removing.
        /// </summary>
        /// <param name="host">The IP address of the device to connect to.</param>
        void UnregisterDevice(string host);

        /// <summary>
        /// Reads the ARNI configurations from a connected ARNI device.
        /// </summary>
        /// <param name="host">The IP address of the device from which to read from.</param>
        /// <returns>The configuration of the device.</returns>
        ArniConfiguration ReadArniConfig(string host);
        /// <summary>
        /// Writes the ARNI configuration to a connected ARNI device.
        /// </summary>
        /// <param name="host">The IP address of the device to configure.</param>
        /// <param name="config">The configuration to apply to the device.</param>
        bool WriteArniConfig(string host, ArniConfiguration config);

        /// <summary>
        /// Configures the Common Address Redundancy Protocol (CARP) on the device.
        /// </summary>
        /// <param name="host">The IP address of the device to configure.</param>
        /// <param name="enabled">If true, CARP will be enabled on this device.</param>
        /// <param name="virtualHostId">The virtual host ID for this device to use.</param>
        /// <param name="sharedIp">The IP address to which this device must answer.</param>
        /// <returns>If the device was configured, this returns true.</returns>
        bool ConfigureCarp(string host, bool enabled, ushort virtualHostId, string sharedIp);

        /// <summary>
        /// Gets a read-only collection of the configured unicast devices in redundant configurations.
        /// </summary>
        /// <param name="host">The IP address of the ARNI device to acquire the redundancy information from.</param>
        /// <returns>A read only collection of <see cref="OmneoRedundantUnicastDevice"/> redundant device sets or null.</returns>
        UnicastDevices GetUnicastDevices(string host);
        /// <summary>
        /// Gets a read-only collection of the configured DNS subdomain records.
        /// </summary>
        /// <param name="host">The IP address of the ARNI device to acquire the DNS information from.</param>
        /// <returns>A read-only collection of <see cref="OmneoDnsSubdomain"/> DNS records or null.</returns>
        ReadOnlyCollection<OmneoDnsSubdomain> GetSubdomains(string host);

        /// <summary>
        /// Resets an Arni device.
        /// </summary>
        /// <param name="host">The IP address of the device to reset.</param>
        /// <returns>true if the device was reset, false if the device was not found.</returns>
        bool ResetToDefault(string host);
    }
}
