using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// The <see cref="IArniDevice"/> interface specifies the interface required  to connect to and configure
    /// an ARNI device on the network.  Configuration and control of an ARNI configuration is provided by this
    /// interface.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
                     Justification="Cant really implement Dispose on the interface")]
    [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces",
                     Justification="Interface designed to be derived from.")]
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration",
                     MessageId="1#", Justification = "Colloquialisms NetworkONo and ARNI")]
    public interface IArniDevice : IDisposable
    {
        /// <summary>
        /// Identifies the Omneo protocol version on the connected ARNI device.
        /// </summary>
        OcaVersion Version
        {
            // Compare the Omneo protocol version read from the device with the incompatibility
            // statuses in ArniStatus.
            get;
        }
        /// <summary>
        /// true if a connection has been made
        /// </summary>
        bool SecureConnection
        {
            // Despite the name, the contract only promises that a connection exists; it says
            // nothing about encryption.
            get;
        }

        /// <summary>
        /// Connects to an ARNI device on the network.
        /// </summary>
        /// <param name="networkONo">The ONo of the Omneo network to connect to.</param>
        /// <param name="host">The IP address of the ARNI device on the network.</param>
        /// <returns>If a connection is established, <code>ArniStatus.Connected</code>, or another status if a
        /// connection fails.</returns>
        ArniStatus Connect(OcaONo networkONo, string host);
        /// <summary>
        /// Disconnects from an ARNI device on the network.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Gets the configuration of an ARNI device on the network.
        /// </summary>
        /// <returns>The configuration of the device, or null if operation failed.</returns>
        ArniConfiguration GetConfiguration();
        /// <summary>
        /// Sets the configuration of an ARNI device on the network.
        /// </summary>
        /// <param name="configuration">The new configuration to set in the device.</param>
        /// <param name="oldConfiguration">The existing configuration of the device.</param>
        /// <returns>true if the operation was successfull, false in all other cases</returns>
        bool SetConfiguration(ArniConfiguration configuration, ArniConfiguration oldConfiguration);

        /// <summary>
        /// Configures the Common Address Redundancy Protocol (CARP) on an ARNI device on the network.
        /// </summary>
        /// <param name="enabled">Sets the CARP configuration on or off.</param>
        /// <param name="virtualHostId">The virtual host this device will use when running CARP.</param>
        /// <param name="sharedIp">The shared Ip address this device must answer to.</param>
        /// <returns>true if the operation was successfull, false in all other cases</returns>
        bool ConfigureCarp(bool enabled, ushort virtualHostId, string sharedIp);
        /// <summary>
        /// Gets a read-only collection of the configured unicast devices in redundant configurations.
        /// </summary>
        /// <returns>A read only collection of <see cref="OmneoRedundantUnicastDevice"/> redundant device sets or null.</returns>
        UnicastDevices GetUnicastDevices();
        /// <summary>
        /// Gets a read-only collection of the configured DNS subdomain records.
        /// </summary>
        /// <returns>A read-only collection of <see cref="OmneoDnsSubdomain"/> DNS records or null.</returns>
        ReadOnlyCollection<OmneoDnsSubdomain> GetSubdomains();

        /// <summary>
        /// Resets an Arni to the manufacturers default.
        /// </summary>
        /// <returns>true if the operation was successful; false in all other cases.</returns>
        bool ResetToDefault();
    }
}
