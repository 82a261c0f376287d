/*
 * Builds channel and flow models for tests without any device discovery, setting through
 * reflection the values that a browsed service would otherwise supply. Each channel gets a fresh
 * reference id, the owning device id and an object number. Flows wrap the channels in slots and
 * choose multicast or unicast from the destination address.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Occ.DataTypes.Framework;

// The services are singletons: tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MelriRia.Tests
{
    /// <summary>Channel and flow models without a discovered device (their constructors want a browsed service).</summary>
    internal static class Channels
    {
        internal static TransmitAudioChannelModel Tx(Guid device, uint ono)
        {
            // Activator, called with nonPublic true, reaches the non-public parameterless
            // constructor. The private m_referenceId is then filled with a new Guid, so each call
            // yields a channel with its own identity.
            var channel = (TransmitAudioChannelModel)Activator.CreateInstance(typeof(TransmitAudioChannelModel), true);
            typeof(TransmitAudioChannelModel).GetField("m_referenceId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(channel, Guid.NewGuid());
            channel.SetDeviceReferenceId(device);
            channel.ONo = new OcaONo(ono);
            return channel;
        }

        /// <summary>
        /// Follows the same steps as Tx, for the receive side.
        /// </summary>
        internal static ReceiveAudioChannelModel Rx(Guid device, uint ono)
        {
            var channel = (ReceiveAudioChannelModel)Activator.CreateInstance(typeof(ReceiveAudioChannelModel), true);
            typeof(ReceiveAudioChannelModel).GetField("m_referenceId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(channel, Guid.NewGuid());
            channel.SetDeviceReferenceId(device);
            channel.ONo = new OcaONo(ono);
            return channel;
        }

        internal static TransmitFlowModel TxFlow(Guid device, ushort id, string host, string destination, ushort port, params TransmitAudioChannelModel[] slots)
        {
            var list = new List<TransmitFlowSlotModel>();
            foreach (var channel in slots) list.Add(new TransmitFlowSlotModel { TransmitChannel = channel });
            return new TransmitFlowModel(id, list, false, device, port, host, destination, destination.StartsWith("239") ? ConnectionType.Multicast : ConnectionType.Unicast);
        }

        internal static ReceiveFlowModel RxFlow(Guid device, ushort id, string host, string destination, ushort port, params ReceiveAudioChannelModel[] slots)
        {
            var list = new List<ReceiveFlowSlotModel>();
            foreach (var channel in slots)
            {
                var slot = new ReceiveFlowSlotModel();
                // A null channel still adds an empty slot, so slot positions follow the arguments
                // one to one. For example, (a, null, b) gives three slots with the middle one
                // empty.
                if (channel != null) slot.ReceiveChannels.Add(channel);
                list.Add(slot);
            }
            return new ReceiveFlowModel(id, list, false, device, port, host, destination, destination.StartsWith("239") ? ConnectionType.Multicast : ConnectionType.Unicast);
        }
    }
}
