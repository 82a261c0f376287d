using System;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Domain.Interfaces
{
    /// <summary>
    /// The interface for the flows.
    /// </summary>
    public interface IFlowModel
    {
        /// <summary>
        /// Gets the unique reference id.
        /// </summary>
        /// <value>The reference id.</value>
        Guid ReferenceId { get; }
        
        /// <summary>
        /// Gets the flow ID.
        /// </summary>
        /// <value>The flow ID.</value>
        ushort FlowID { get; }

        /// <summary>
        /// Gets the number of slots inside the flow.
        /// </summary>
        /// <value>The size of the slot.</value>
        ushort SlotCount { get; }

        /// <summary>
        /// Gets a value indicating whether the flow is secure (encrypted stream) or not
        /// </summary>
        /// <value><c>true</c> if the flow is secure, otherwise, <c>false</c>.</value>
        bool Secure { get; }

        /// <summary>
        /// Gets the references id of the device.
        /// </summary>
        /// <value>The device reference ID.</value>
        Guid DeviceReferenceID { get; }

        /// <summary>
        /// Gets the host IP address.
        /// </summary>
        /// <value>The host IP address.</value>
        string HostIpAddress { get; }

        /// <summary>
        /// Gets the destination IP address.
        /// </summary>
        /// <value>The destination IP address.</value>
        string DestinationIpAddress { get; }

        /// <summary>
        /// Gets the transmit port.
        /// </summary>
        /// <value>The transmit port.</value>
        ushort ReceivePort { get; }

        /// <summary>
        /// Sets the unicast network flow connection info.
        /// </summary>
        /// <param name="unicastNetworkFlowReferenceId">The unicast network flow reference id.</param>
        void SetUnicastNetworkFlowConnectionInfo(Guid unicastNetworkFlowReferenceId);

        /// <summary>
        /// Sets the multicast network flow connection info.
        /// </summary>
        /// <param name="multicastNetworkFlowReferenceId">The multicast network flow reference id.</param>
        void SetMulticastNetworkFlowConnectionInfo(Guid multicastNetworkFlowReferenceId);
        /// <summary>
        /// Removes the multicast network flow connection info.
        /// </summary>
        /// <returns></returns>
        bool RemoveNetworkFlowConnectionInfo();
        /// <summary>
        /// Generates the unicast network flow key.
        /// </summary>
        /// <returns></returns>
        string GenerateUnicastNetworkFlowKey();
        /// <summary>
        /// Generates the multicast network flow key.
        /// </summary>
        /// <returns></returns>
        string GenerateMulticastNetworkFlowKey();
    }
}
