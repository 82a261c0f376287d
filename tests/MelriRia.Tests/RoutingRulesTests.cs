/*
 * Tests the routing rules of the FlowManager singleton, the channel and connection models, the
 * command batch and the channel view models. Channels and flows are built with the Channels helper
 * and added to FlowManager, and then the receivers' routing states and transmitter ids are
 * checked. Unicast flows pair by their mirrored addresses and shared port, and multicast flows by
 * group address and port. FlowManager is shared, so Dispose shuts it down after each test.
 */
using System;
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>The rules the routing rests on, without devices.</summary>
    public class RoutingRulesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets three device ids of its own.
        /// </summary>
        private readonly Guid m_deviceA = Guid.NewGuid();
        private readonly Guid m_deviceB = Guid.NewGuid();
        private readonly Guid m_deviceC = Guid.NewGuid();

        /// <summary>
        /// xUnit calls Dispose after each test, so flows added by one test are not left in
        /// FlowManager for the next.
        /// </summary>
        public void Dispose()
        {
            FlowManager.Instance.Shutdown();
        }

        [Fact]
        public void FlowManager_PairsUnicastTxAndRxFlowsByReceiverAddressAndPort()
        {
            var tx = Channels.Tx(m_deviceA, 101);
            var rx = Channels.Rx(m_deviceB, 201);
            var otherRx = Channels.Rx(m_deviceB, 202);
            var txFlow = Channels.TxFlow(m_deviceA, 1, "127.0.0.2", "127.0.0.3", 4440, tx, null);
            var rxFlow = Channels.RxFlow(m_deviceB, 7, "127.0.0.3", "127.0.0.2", 4440, rx, null);
            var otherPortFlow = Channels.RxFlow(m_deviceB, 8, "127.0.0.3", "127.0.0.2", 4441, otherRx, null);

            // The receive flow is added last, with the port 4441 flow in between, so the pairing
            // does not depend on the order of adding.
            FlowManager.Instance.AddUnicastFlow(txFlow);
            FlowManager.Instance.AddUnicastFlow(otherPortFlow);
            FlowManager.Instance.AddUnicastFlow(rxFlow);

            Assert.Equal(RoutingStates.Connected, rx.ChannelConnectionInformation.RoutingState);
            Assert.Equal(tx.ReferenceId, rx.ChannelConnectionInformation.TransmitterConnectionReferenceId);
            // No transmit flow uses port 4441, so this receiver keeps waiting.
            Assert.Equal(RoutingStates.Connecting, otherRx.ChannelConnectionInformation.RoutingState);
            Assert.True(FlowManager.Instance.HasUnicastConnectionToDevice(m_deviceB, tx.ReferenceId));
            // Device C has no flow, so it has no unicast connection to the transmitter.
            Assert.False(FlowManager.Instance.HasUnicastConnectionToDevice(m_deviceC, tx.ReferenceId));
            Assert.Equal(1, FlowManager.Instance.GetUnicastFlowCount(tx.ReferenceId));

            // The transmitter goes away: the receiver waits for it again.
            FlowManager.Instance.RemoveUnicastFlow(txFlow);
            Assert.Equal(RoutingStates.Connecting, rx.ChannelConnectionInformation.RoutingState);
            Assert.Equal(0, FlowManager.Instance.GetUnicastFlowCount(tx.ReferenceId));
            FlowManager.Instance.RemoveUnicastFlow(rxFlow);
            // With both sides gone, the receiver has no connection at all instead of waiting.
            Assert.Equal(RoutingStates.NoConnection, rx.ChannelConnectionInformation.RoutingState);
        }

        [Fact]
        public void FlowManager_JoinsMulticastReceiversOfOneGroupToItsTransmitter()
        {
            var tx = Channels.Tx(m_deviceA, 101);
            var rxB = Channels.Rx(m_deviceB, 201);
            var rxC = Channels.Rx(m_deviceC, 301);
            var txFlow = Channels.TxFlow(m_deviceA, 1, "127.0.0.2", "239.255.0.1", 4321, null, tx);

            // Receiver B joins before the transmitter exists and receiver C after it, and both end
            // up linked to tx.
            FlowManager.Instance.AddMulticastFlow(Channels.RxFlow(m_deviceB, 3, "127.0.0.3", "239.255.0.1", 4321, null, rxB));
            FlowManager.Instance.AddMulticastFlow(txFlow);
            FlowManager.Instance.AddMulticastFlow(Channels.RxFlow(m_deviceC, 4, "127.0.0.4", "239.255.0.1", 4321, null, rxC));

            Assert.Equal(tx.ReferenceId, rxB.ChannelConnectionInformation.TransmitterConnectionReferenceId);
            Assert.Equal(tx.ReferenceId, rxC.ChannelConnectionInformation.TransmitterConnectionReferenceId);
            Assert.Equal(ConnectionType.Multicast, rxC.ChannelConnectionInformation.ConnectionType);
            // A multicast link is no unicast link: the changeover count stays 0.
            Assert.Equal(0, FlowManager.Instance.GetUnicastFlowCount(tx.ReferenceId));

            // Removing the multicast transmitter sends its receivers back to waiting.
            FlowManager.Instance.RemoveMulticastFlow(txFlow);
            Assert.Equal(RoutingStates.Connecting, rxB.ChannelConnectionInformation.RoutingState);
        }

        [Fact]
        public void FlowManager_RemovedLocalFlowDisconnectsItsChannels()
        {
            var tx = Channels.Tx(m_deviceA, 101);
            var rx = Channels.Rx(m_deviceA, 201);
            var localFlow = new LocalFlowModel();
            // Both channels belong to device A, and the receiver's connection type becomes Local.
            localFlow.Initialize(new List<TransmitAudioChannelModel> { tx }, new List<ReceiveAudioChannelModel> { rx }, new List<ushort> { 1 }, 5);

            FlowManager.Instance.AddLocalFlow(localFlow);
            Assert.Equal(ConnectionType.Local, rx.ChannelConnectionInformation.ConnectionType);

            FlowManager.Instance.RemoveLocalFlow(localFlow);
            // After removal, neither side reports carrying audio.
            Assert.False(rx.ChannelConnectionInformation.IsChannelReceiving());
            Assert.False(tx.IsChannelTransmitting());
        }

        [Fact]
        public void RxChannels_RemovingTheLastListenerOfASlotFreesIt()
        {
            var rxA = Channels.Rx(m_deviceB, 201);
            var rxB = Channels.Rx(m_deviceB, 202);
            var rxChannels = new RxChannelsModel(2, 1, new List<ReceiveAudioChannelModel> { rxA });
            // rxA comes in through the constructor, and rxB is added as a listener at index 1.
            rxChannels.AddListenChannels(1, new List<ReceiveAudioChannelModel> { rxB });

            // The returned 1 is the index whose listeners still include rxB.
            Assert.Equal(1, rxChannels.RemoveChannel(rxA));
            Assert.True(rxChannels.HasListenersAtIndex(1));
            rxChannels.RemoveChannel(rxB);
            Assert.False(rxChannels.HasListenersAtIndex(1));
            // Once that slot is empty, the flow counts no channels at all.
            Assert.Equal(0, rxChannels.ChannelsInFlow);
        }

        [Fact]
        public void TxChannels_NewChannelTakesTheFirstEmptySlot()
        {
            // Slot 0 holds object number 101, and slots 1 and 2 are Invalid, that is, empty.
            var txChannels = new TxChannelsModel(new List<OcaONo> { new OcaONo(101), OcaONo.Invalid, OcaONo.Invalid });
            Assert.Equal(1, txChannels.AddChannel(Channels.Tx(m_deviceA, 102)));
            Assert.Equal(2, txChannels.AddChannel(Channels.Tx(m_deviceA, 103)));
            // With every slot filled, AddChannel returns -1.
            Assert.Equal(-1, txChannels.AddChannel(Channels.Tx(m_deviceA, 104)));
        }

        [Fact]
        public void ActiveConnections_RestoreFindsMissingAndExtraConnections()
        {
            // kept and removed differ only in the receiving side's object number and index.
            var kept = new SingleConnection("AMP-2", new OcaONo(201), 0, "AMP-1", new OcaONo(101), 0);
            var removed = new SingleConnection("AMP-2", new OcaONo(202), 1, "AMP-1", new OcaONo(101), 0);
            var added = new SingleConnection("MIX-1", new OcaONo(301), 0, "AMP-1", new OcaONo(102), 1);
            var locked = new ActiveConnections();
            locked.AddConnection(kept);
            locked.AddConnection(removed);
            var current = new ActiveConnections();
            // This is a separate instance with the same values as kept.
            current.AddConnection(new SingleConnection("AMP-2", new OcaONo(201), 0, "AMP-1", new OcaONo(101), 0));
            current.AddConnection(added);

            ActiveConnections missing, extra, same;
            // missing gets what is only in locked, extra what is only in current, and same what
            // both hold. kept counts as shared even though current holds its own equal copy.
            ActiveConnections.DetermineIntersection(locked, current, out missing, out extra, out same);

            Assert.Equal(new[] { removed }, missing.Connections);
            Assert.Equal(new[] { added }, extra.Connections);
            Assert.Equal(new[] { kept }, same.Connections);
        }

        [Fact]
        public void NewLinkSuggestsMulticastFromTheChangeoverAmountUnlessTheDeviceAlreadyGetsTheChannel()
        {
            // Automatic link limit handling is turned off and the changeover amount set to 3, so
            // the outcome follows from the flows added below.
            SettingsRepository.Instance.ToolAutomaticLinkLimitHandling = false;
            SettingsRepository.Instance.UnicastToMulticastChangeoverAmount = 3;
            var tx = Channels.Tx(m_deviceA, 101);
            FlowManager.Instance.AddUnicastFlow(Channels.TxFlow(m_deviceA, 1, "127.0.0.2", "127.0.0.3", 4440, tx));
            FlowManager.Instance.AddUnicastFlow(Channels.RxFlow(m_deviceB, 1, "127.0.0.3", "127.0.0.2", 4440, Channels.Rx(m_deviceB, 201)));
            FlowManager.Instance.AddUnicastFlow(Channels.TxFlow(m_deviceA, 2, "127.0.0.2", "127.0.0.4", 4440, tx));
            FlowManager.Instance.AddUnicastFlow(Channels.RxFlow(m_deviceC, 1, "127.0.0.4", "127.0.0.2", 4440, Channels.Rx(m_deviceC, 301)));
            var txView = new TransmitChannelViewModel();
            txView.Initialize(tx);
            var toNewDevice = new ReceiveChannelViewModel();
            // A fresh device id gives a receiver whose device gets nothing from tx yet.
            toNewDevice.Initialize(Channels.Rx(Guid.NewGuid(), 401));
            var toDeviceB = new ReceiveChannelViewModel();
            toDeviceB.Initialize(Channels.Rx(m_deviceB, 202));

            // Two unicast links exist: the third reaches the changeover amount.
            Assert.True(toNewDevice.CheckNewConnectionOptimization(txView));
            // Device B already receives the channel over unicast: no new link is needed.
            Assert.False(toDeviceB.CheckNewConnectionOptimization(txView));
        }

        [Fact]
        public void CommandBatchWithTwoDeletesOnOnePortAndOneCreateRuns()
        {
            using (var commands = new AsyncCommandHelper())
            {
                // One receive channel of device B is used for the sink flow to create.
                var rxChannels = new RxChannelsModel(Channels.Rx(m_deviceB, 201), 1);
                // Two deletes for the same device, address and port, differing only in the last
                // value (7 and 8), are both accepted into the batch.
                Assert.True(commands.AddCommand(CommandsEnum.DeleteRxFlow, m_deviceB, "127.0.0.2", 4440, (ushort)7));
                Assert.True(commands.AddCommand(CommandsEnum.DeleteRxFlow, m_deviceB, "127.0.0.2", 4440, (ushort)8));
                // A create on that same port is accepted alongside them.
                Assert.True(commands.AddCommand(CommandsEnum.CreateSinkFlow, m_deviceB, "127.0.0.2", 4440, rxChannels, 0u, (ushort)0xF001));

                // The devices are unknown, so the merged commands fail to start.
                Assert.False(commands.ExecuteCommands(100));
            }
        }

        // Flow models rejoining and changing their network flows.

        [Fact]
        public void FlowManager_RemovedUnicastFlowsJoinAgain()
        {
            // Removing and adding again either side of a unicast pair brings the receiver back to
            // Connected.
            var rx = Channels.Rx(m_deviceB, 201);
            var txFlow = Channels.TxFlow(m_deviceA, 1, "127.0.0.2", "127.0.0.3", 4440, Channels.Tx(m_deviceA, 101));
            var rxFlow = Channels.RxFlow(m_deviceB, 7, "127.0.0.3", "127.0.0.2", 4440, rx);
            FlowManager.Instance.AddUnicastFlow(txFlow);
            FlowManager.Instance.AddUnicastFlow(rxFlow);

            FlowManager.Instance.RemoveUnicastFlow(rxFlow);
            FlowManager.Instance.AddUnicastFlow(rxFlow);
            Assert.Equal(RoutingStates.Connected, rx.ChannelConnectionInformation.RoutingState);
            FlowManager.Instance.RemoveUnicastFlow(txFlow);
            FlowManager.Instance.AddUnicastFlow(txFlow);
            Assert.Equal(RoutingStates.Connected, rx.ChannelConnectionInformation.RoutingState);
        }

        [Fact]
        public void FlowManager_MulticastTransmitterLeavesAReceiverWithFewerSlots()
        {
            var rx = Channels.Rx(m_deviceB, 201);
            // The transmit flow carries two channels, and the receive flow only one.
            var txFlow = Channels.TxFlow(m_deviceA, 1, "127.0.0.2", "239.255.0.2", 4321, Channels.Tx(m_deviceA, 101), Channels.Tx(m_deviceA, 102));
            FlowManager.Instance.AddMulticastFlow(txFlow);
            FlowManager.Instance.AddMulticastFlow(Channels.RxFlow(m_deviceB, 3, "127.0.0.3", "239.255.0.2", 4321, rx));

            FlowManager.Instance.RemoveMulticastFlow(txFlow);
            // Once its transmitter leaves, the receiver goes back to waiting.
            Assert.Equal(RoutingStates.Connecting, rx.ChannelConnectionInformation.RoutingState);
        }

        [Fact]
        public void RxFlow_NewChannelTakesTheFreedSlotAlone()
        {
            var rxA = Channels.Rx(m_deviceB, 201);
            var rxFlow = Channels.RxFlow(m_deviceB, 7, "127.0.0.3", "127.0.0.2", 4440, rxA);
            // Removing the only channel frees its slot before the new channel is added.
            rxFlow.RemoveReceiveChannel(rxA);

            Assert.True(rxFlow.AddNewReceiveChannel(Channels.Rx(m_deviceB, 202)));
            // The mapping sent to the device holds one channel, not an empty one beside it.
            Assert.Single(rxFlow.ReceiveChannels.OmneoObjects);
        }

        [Fact]
        public void FailedSetupsOfTwoChannelsAreBothDropped()
        {
            // Both receivers are on device B and are set up from the same transmitter.
            var txView = new TransmitChannelViewModel();
            txView.Initialize(Channels.Tx(m_deviceA, 101));
            var first = new ReceiveChannelViewModel();
            first.Initialize(Channels.Rx(m_deviceB, 201));
            var second = new ReceiveChannelViewModel();
            second.Initialize(Channels.Rx(m_deviceB, 202));

            // Neither device is known, so both setups fail, the first one finishing first.
            Assert.True(first.SetupConnection(false, txView, ConnectionSetupEnum.Unicast));
            // True is returned even though the setup fails afterwards.
            Assert.True(second.SetupConnection(false, txView, ConnectionSetupEnum.Unicast));
            // Polls for up to 100 × 50 ms = 5 s until both receivers have dropped their connection
            // info.
            for (int i = 0; i < 100 && (first.ChannelConnectionInfo != null || second.ChannelConnectionInfo != null); i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            Assert.Null(first.ChannelConnectionInfo);
            Assert.Null(second.ChannelConnectionInfo);
        }

        [Fact]
        public void ChannelStillReportsConnectionChangesAfterAFakeChange()
        {
            var rx = Channels.Rx(m_deviceB, 201);
            // The fake change happens before subscribing, so only the later removal is recorded.
            rx.CreateFakeChangeConnectionInfo();
            var raised = new List<string>();
            rx.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            rx.ChannelConnectionInformation.RemoveConnection();
            // The removal still raises PropertyChanged for ChannelConnectionInformation after the
            // fake change.
            Assert.Contains("ChannelConnectionInformation", raised);
        }
    }
}
