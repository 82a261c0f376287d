/*
 * Turns routing requests into batches of flow commands for the devices and runs them one job at a
 * time on a single pooled worker. Public calls only queue jobs. Each job finds device proxies and
 * channel models through DeviceManager, reads flows from FlowManager and from locked device
 * snapshots, queues commands in an AsyncCommandHelper and executes them. It then polls the receive
 * channel model until the devices' flow change events show the expected state. Results come back
 * through ProcessingFinished, CleanupFinished and RestoreFinished, raised on the worker. m_locker
 * guards the pending flags that merge cleanup and restore requests, and the temporary flow id
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;

using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
    /// <summary>
    /// Sets up and removes audio routes by sending flow commands to the devices. All work runs one
    /// job at a time on a worker thread; the flow models are updated afterwards by the flow change
    /// events of the devices.
    /// </summary>
    public class FlowConnectionService : IDisposable
    {
        #region Static Interface

        /// <summary>
        /// Created when the type is initialised; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static FlowConnectionService s_instance = new FlowConnectionService();

        public static FlowConnectionService Instance
        {
            get { return s_instance; }
        }

        #endregion Static Interface

        #region Constants and Fields

        /// <summary>
        /// Flow ids from here up mark flows that are queued for creation and have no device id yet.
        /// </summary>
        private const ushort TEMP_FLOW_ID_START = 0xF000;

        /// <summary>
        /// How long a route may take to show up in the flow models after its commands succeeded.
        /// </summary>
        private const int CONNECTION_WAIT_TIME = 5000;
        /// <summary>
        /// Polling interval for WaitForChannelState; with the 5000 ms limit a wait takes at most
        /// 100 sleeps.
        /// </summary>
        private const int CONNECTION_POLL_TIME = 50;

        /// <summary>
        /// Has a single worker, so jobs run in the order they were queued and never overlap.
        /// Dispose terminates it and sets it to null.
        /// </summary>
        private ManagedThreadPool m_threadPool;
        /// <summary>
        /// Guards the two pending flags, which caller threads and the worker both touch, and the
        /// temporary id counter.
        /// </summary>
        private object m_locker = new object();
        /// <summary>
        /// Counts down from 0xFFFF to TEMP_FLOW_ID_START and then starts again at the top; see
        /// NextTempFlowId.
        /// </summary>
        private ushort m_nextTempFlowId = ushort.MaxValue;
        /// <summary>
        /// True from a Cleanup call until its job starts. Calls in that window are dropped, because
        /// the queued job reads the flows only when it runs.
        /// </summary>
        private bool m_bCleanupPending = false;
        private bool m_bRestorePending = false;

        #endregion Constants and Fields

        #region Events

        /// <summary>
        /// Raised once per route set up or removed, including each connection a restore handles,
        /// with the receive channel id and the result.
        /// </summary>
        public event EventHandler<ProcessingFinishedEventArgs> ProcessingFinished;
        public event EventHandler<CleanupFinishedEventArgs> CleanupFinished;
        public event EventHandler<RestoreFinishedEventArgs> RestoreFinished;

        #endregion Events

        #region Constructor

        /// <summary>
        /// The single worker is what keeps routing jobs from overlapping on the same devices.
        /// </summary>
        private FlowConnectionService()
        {
            // One worker keeps the routing jobs in order.
            m_threadPool = new ManagedThreadPool(1);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Starts routing the transmit channel to the receive channel; ProcessingFinished tells the
        /// result.
        /// </summary>
        public void SetupNewAudioRoute(RoutingSetupEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            // The job gets its arguments as an object array, with args at index 0.
            m_threadPool.Execute(SetupNewAudioRouteInternal, args);
        }

        /// <summary>
        /// Starts removing the route into the receive channel; ProcessingFinished tells the result.
        /// </summary>
        public void RemoveAudioRoute(RoutingSetupEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            m_threadPool.Execute(RemoveAudioRouteInternal, args);
        }

        /// <summary>
        /// Deletes flows left without their other half; CleanupFinished tells the result.
        /// </summary>
        public void Cleanup()
        {
            // The flag is tested and set under one lock, so two callers cannot both queue a
            // cleanup.
            lock (m_locker)
            {
                if (m_bCleanupPending)
                {
                    return;
                }
                m_bCleanupPending = true;
            }
            // Queued outside the lock; the flag already stops duplicates.
            m_threadPool.Execute(CleanupInternal);
        }

        /// <summary>
        /// Sets up the given connections that are missing; with removeOtherConnections the
        /// connections not in the list are removed as well. RestoreFinished tells the result.
        /// </summary>
        public void RestoreRouting(ActiveConnections connections, bool removeOtherConnections)
        {
            if (connections == null)
            {
                // A null list returns at once and RestoreFinished is not raised.
                return;
            }
            lock (m_locker)
            {
                if (m_bRestorePending)
                {
                    return;
                }
                // Merges restore requests the same way Cleanup does. A second call while one is
                // queued is dropped, along with its list and flag.
                m_bRestorePending = true;
            }
            m_threadPool.Execute(RestoreRoutingInternal, connections, removeOtherConnections);
        }

        public bool IsTempFlowId(ushort flowId)
        {
            // Matches the range NextTempFlowId hands out: 0xF000 and 0xFFFF are temporary ids,
            // 0xEFFF is not.
            return flowId >= TEMP_FLOW_ID_START;
        }

        #endregion Public Methods

        #region Jobs

        private void SetupNewAudioRouteInternal(object[] args)
        {
            RoutingSetupEventArgs routingArgs = args[0] as RoutingSetupEventArgs;
            bool success = false;
            try
            {
                // Exceptions are logged and leave success false, so ProcessingFinished below
                // reports failure instead of the worker losing the error.
                success = SetupRoute(routingArgs);
            }
            catch (Exception e)
            {
                OcfHostInterface.LogError("Setting up the audio route failed: {0}", e.Message);
            }
            OnProcessingFinished(routingArgs.ReceiveChannelId, success);
        }

        private void RemoveAudioRouteInternal(object[] args)
        {
            RoutingSetupEventArgs routingArgs = args[0] as RoutingSetupEventArgs;
            bool success = false;
            try
            {
                DeviceProxy receiveDevice = DeviceManager.Instance.FindDeviceProxyById(routingArgs.ReceiveDeviceId);
                // A missing device or channel leaves success false, and the failure is still
                // reported below.
                ReceiveAudioChannelModel receiveChannel = null != receiveDevice ? receiveDevice.FindReceiveChannelById(routingArgs.ReceiveChannelId) : null;
                if (null != receiveChannel)
                {
                    success = RemoveRoute(receiveDevice, receiveChannel);
                }
                else
                {
                    OcfHostInterface.LogError("Receive channel {0} to disconnect was not found", routingArgs.ReceiveChannelId);
                }
            }
            catch (Exception e)
            {
                OcfHostInterface.LogError("Removing the audio route failed: {0}", e.Message);
            }
            OnProcessingFinished(routingArgs.ReceiveChannelId, success);
        }

        private void CleanupInternal(object[] args)
        {
            // The flag is cleared before the work starts, so a Cleanup call made while this pass
            // runs queues one more pass.
            lock (m_locker)
            {
                m_bCleanupPending = false;
            }
            // Starts true, so finding no half flows counts as success with zero flows corrected.
            bool success = true;
            int flowsCorrected = 0;
            try
            {
                using (AsyncCommandHelper commands = new AsyncCommandHelper())
                {
                    foreach (IFlowModel flow in FlowManager.Instance.GetHalfFlows(FlowConstants.FLOW_UPDATE_TIMEOUT))
                    {
                        // Transmit flows are deleted as Tx flows; every other flow type gets a
                        // DeleteRxFlow command.
                        CommandsEnum command = flow is TransmitFlowModel ? CommandsEnum.DeleteTxFlow : CommandsEnum.DeleteRxFlow;
                        // A flow is counted only when its delete command was accepted into the
                        // batch.
                        if (commands.AddCommand(command, flow.DeviceReferenceID, flow.DestinationIpAddress, flow.ReceivePort, flow.FlowID))
                        {
                            OcfHostInterface.LogInfo("Cleanup deletes flow {0} of device {1}", flow.FlowID, flow.DeviceReferenceID);
                            flowsCorrected++;
                        }
                    }
                    // Nothing is executed when no command was queued, and success stays true.
                    if (flowsCorrected > 0)
                    {
                        success = commands.ExecuteCommands((int)FlowConstants.FLOW_UPDATE_TIMEOUT);
                    }
                }
            }
            catch (Exception e)
            {
                OcfHostInterface.LogError("Cleanup failed: {0}", e.Message);
                success = false;
            }

            // The handler is copied to a local so a subscriber leaving between the check and the
            // call cannot make it null.
            var handler = CleanupFinished;
            if (handler != null)
            {
                handler(this, new CleanupFinishedEventArgs(success, flowsCorrected));
            }
        }

        private void RestoreRoutingInternal(object[] args)
        {
            lock (m_locker)
            {
                // Cleared first, as in CleanupInternal, so a RestoreRouting call during this job
                // queues a new restore.
                m_bRestorePending = false;
            }
            ActiveConnections wantedConnections = args[0] as ActiveConnections;
            // Unboxes the flag queued as the second argument by RestoreRouting.
            bool removeOtherConnections = (bool)args[1];
            bool success = true;
            try
            {
                ActiveConnections missingConnections;
                ActiveConnections otherConnections;
                ActiveConnections presentConnections;
                // Compares the wanted list with the flow models' current connections. The missing
                // and other sets drive the two loops below.
                ActiveConnections.DetermineIntersection(wantedConnections, FlowManager.Instance.Connections, out missingConnections, out otherConnections, out presentConnections);

                // Removals run before setups, so receive channels are freed before new routes may
                // need them.
                if (removeOtherConnections)
                {
                    foreach (SingleConnection connection in otherConnections.Connections)
                    {
                        TransmitAudioChannelModel transmitChannel;
                        ReceiveAudioChannelModel receiveChannel;
                        // Connections whose channel models cannot be resolved are skipped without
                        // affecting success.
                        if (SingleConnectionHelper.GetConnectionData(connection, out transmitChannel, out receiveChannel))
                        {
                            OcfHostInterface.LogInfo("Restore removes connection {0}", connection);
                            DeviceProxy receiveDevice = DeviceManager.Instance.FindDeviceProxyById(receiveChannel.DeviceReferenceId);
                            // A vanished receive device counts as a failed removal, and
                            // RemoveRoute is not called.
                            bool removed = null != receiveDevice && RemoveRoute(receiveDevice, receiveChannel);
                            // One failure makes the overall result false, but the loop goes on
                            // with the remaining connections.
                            success = success && removed;
                            OnProcessingFinished(receiveChannel.ReferenceId, removed);
                        }
                    }
                }

                foreach (SingleConnection connection in missingConnections.Connections)
                {
                    TransmitAudioChannelModel transmitChannel;
                    ReceiveAudioChannelModel receiveChannel;
                    // Connections of devices that are not online are left for a later restore.
                    if (SingleConnectionHelper.GetConnectionData(connection, out transmitChannel, out receiveChannel))
                    {
                        OcfHostInterface.LogInfo("Restore sets up connection {0}", connection);
                        // Restored routes are requested as unicast. UseMulticast may still choose
                        // multicast when automatic link limit handling has reached the changeover
                        // amount.
                        bool restored = SetupRoute(new RoutingSetupEventArgs(receiveChannel.DeviceReferenceId, transmitChannel.DeviceReferenceId,
                                                                            receiveChannel.ReferenceId, transmitChannel.ReferenceId,
                                                                            false, ConnectionSetupEnum.Unicast));
                        success = success && restored;
                        OnProcessingFinished(receiveChannel.ReferenceId, restored);
                    }
                }
            }
            catch (Exception e)
            {
                OcfHostInterface.LogError("Restoring the routing failed: {0}", e.Message);
                success = false;
            }

            var handler = RestoreFinished;
            if (handler != null)
            {
                handler(this, new RestoreFinishedEventArgs(success));
            }
        }

        #endregion Jobs

        #region Routing

        private bool SetupRoute(RoutingSetupEventArgs args)
        {
            // Checks run in order: devices, then channels, then sample rate. Each failure logs and
            // returns false before any command is queued.
            DeviceProxy receiveDevice = DeviceManager.Instance.FindDeviceProxyById(args.ReceiveDeviceId);
            DeviceProxy transmitDevice = DeviceManager.Instance.FindDeviceProxyById(args.TransmitDeviceId);
            if (null == receiveDevice || null == transmitDevice)
            {
                OcfHostInterface.LogError("Device of the route was not found (receiver {0}, transmitter {1})", args.ReceiveDeviceId, args.TransmitDeviceId);
                return false;
            }

            ReceiveAudioChannelModel receiveChannel = receiveDevice.FindReceiveChannelById(args.ReceiveChannelId);
            TransmitAudioChannelModel transmitChannel = transmitDevice.FindTransmitChannelById(args.TransmitChannelId);
            if (null == receiveChannel || null == transmitChannel)
            {
                OcfHostInterface.LogError("Channel of the route was not found (receiver {0}, transmitter {1})", args.ReceiveChannelId, args.TransmitChannelId);
                return false;
            }

            if (!receiveDevice.IsSampleRateCompatible(transmitDevice))
            {
                OcfHostInterface.LogError("Sample rates of {0} and {1} differ, no route set up", receiveDevice.AudioDevice.Name, transmitDevice.AudioDevice.Name);
                return false;
            }

            bool success = false;
            using (AsyncCommandHelper commands = new AsyncCommandHelper())
            {
                // A receive channel takes one source, so its current connection goes first.
                AddRemoveCommands(commands, receiveDevice, receiveChannel);

                // A route inside one device uses a local flow, with port 0 and one-channel Rx and
                // Tx models.
                if (receiveDevice == transmitDevice)
                {
                    success = commands.AddCommand(CommandsEnum.CreateLocalFlow, receiveDevice.AudioDevice.ReferenceId, receiveDevice.AudioDevice.HostIpAddress, (ushort)0,
                                                  new RxChannelsModel(receiveChannel, 1), new TxChannelsModel(transmitChannel, 1));
                }
                else if (UseMulticast(args.NewConnectionType, transmitChannel, receiveDevice))
                {
                    // The unicast receivers of the transmit channel switch over to the one-to-many link.
                    List<ReceiveAudioChannelModel> receiveChannels = new List<ReceiveAudioChannelModel>() { receiveChannel };
                    // Every other unicast receiver of the same transmit channel is disconnected
                    // and added to the list, so it joins the new multicast flow. A receiver is
                    // added only when its remove commands were queued.
                    foreach (SingleConnection connection in FlowManager.Instance.Connections.Connections)
                    {
                        TransmitAudioChannelModel connectedTransmitChannel;
                        ReceiveAudioChannelModel connectedReceiveChannel;
                        if (SingleConnectionHelper.GetConnectionData(connection, out connectedTransmitChannel, out connectedReceiveChannel) &&
                            transmitChannel == connectedTransmitChannel && receiveChannel != connectedReceiveChannel &&
                            ConnectionType.Unicast == connectedReceiveChannel.ChannelConnectionInformation.ConnectionType &&
                            AddRemoveCommands(commands, DeviceManager.Instance.FindDeviceProxyById(connectedReceiveChannel.DeviceReferenceId), connectedReceiveChannel))
                        {
                            receiveChannels.Add(connectedReceiveChannel);
                        }
                    }
                    success = AddMulticastCommands(commands, transmitDevice, transmitChannel, receiveChannels);
                }
                else
                {
                    success = AddUnicastCommands(commands, transmitDevice, transmitChannel, receiveDevice, receiveChannel);
                }

                // Execution is skipped when queuing already failed, so a half-built batch never
                // reaches the devices.
                success = success && commands.ExecuteCommands((int)FlowConstants.FLOW_UPDATE_TIMEOUT);
            }

            // The route counts once the flow change events of the devices have connected the
            // channels in the flow models.
            return success && WaitForChannelState(() => receiveChannel.ChannelConnectionInformation.RoutingState == RoutingStates.Connected &&
                                                        receiveChannel.ChannelConnectionInformation.TransmitterConnectionReferenceId.Equals(transmitChannel.ReferenceId));
        }

        /// <summary>
        /// With no connection to remove, this logs, returns false and does not wait.
        /// </summary>
        private bool RemoveRoute(DeviceProxy receiveDevice, ReceiveAudioChannelModel receiveChannel)
        {
            bool success = false;
            using (AsyncCommandHelper commands = new AsyncCommandHelper())
            {
                if (AddRemoveCommands(commands, receiveDevice, receiveChannel))
                {
                    success = commands.ExecuteCommands((int)FlowConstants.FLOW_UPDATE_TIMEOUT);
                }
                else
                {
                    OcfHostInterface.LogError("No connection found to remove from receive channel {0}", receiveChannel.Label);
                }
            }
            // Success needs both executed commands and the channel model showing it no longer
            // receives within the wait time.
            return success && WaitForChannelState(() => !receiveChannel.ChannelConnectionInformation.IsChannelReceiving());
        }

        /// <summary>
        /// Multicast is used when asked for, when the global setting asks for it, or when the
        /// automatic link limit handling has reached the changeover amount of unicast links.
        /// </summary>
        private static bool UseMulticast(ConnectionSetupEnum connectionType, TransmitAudioChannelModel transmitChannel, DeviceProxy receiveDevice)
        {
            // Unknown request types leave this false, which means unicast.
            bool useMulticast = false;
            SettingsRepository settings = SettingsRepository.Instance;
            switch (connectionType)
            {
                case ConnectionSetupEnum.Multicast:
                    useMulticast = true;
                    break;
                case ConnectionSetupEnum.UseGlobalSettings:
                    useMulticast = UnicastMulticastEnum.MULTICAST == settings.UnicastChangeoverMulticastSetting;
                    break;
                case ConnectionSetupEnum.Unicast:
                    // A unicast request turns into multicast only when this receiver device has no
                    // unicast link yet for the channel and the new link would reach the changeover
                    // amount. The +1 counts the new link. Example: an amount of 3 with 2 unicast
                    // flows gives 2 + 1 >= 3, so multicast is used.
                    useMulticast = settings.ToolAutomaticLinkLimitHandling &&
                                   UnicastMulticastEnum.MULTICAST == settings.UnicastChangeoverMulticastSetting &&
                                   !FlowManager.Instance.HasUnicastConnectionToDevice(receiveDevice.AudioDevice.ReferenceId, transmitChannel.ReferenceId) &&
                                   FlowManager.Instance.GetUnicastFlowCount(transmitChannel.ReferenceId) + 1 >= settings.UnicastToMulticastChangeoverAmount;
                    break;
            }
            return useMulticast;
        }

        /// <summary>
        /// Uses a unicast flow pair between the two devices that already carries the transmit
        /// channel, else one with a free slot on both sides, else creates a new pair on a free
        /// receive port.
        /// </summary>
        private bool AddUnicastCommands(AsyncCommandHelper commands, DeviceProxy transmitDevice, TransmitAudioChannelModel transmitChannel,
                                        DeviceProxy receiveDevice, ReceiveAudioChannelModel receiveChannel)
        {
            AudioDeviceModel transmitAudioDevice = transmitDevice.AudioDevice;
            AudioDeviceModel receiveAudioDevice = receiveDevice.AudioDevice;
            // Only transmit flows addressed to the receiver's host IP can pair with this receiver;
            // snapshots keep the lists stable while events change the device.
            List<TransmitFlowModel> transmitFlows = Snapshot(transmitDevice, transmitAudioDevice.UnicastTransmitFlows)
                                                    .Where(x => x.DestinationIpAddress == receiveAudioDevice.HostIpAddress).ToList();
            List<ReceiveFlowModel> receiveFlows = Snapshot(receiveDevice, receiveAudioDevice.UnicastReceiveFlows);
            List<ReceiveAudioChannelModel> newListeners = new List<ReceiveAudioChannelModel>() { receiveChannel };

            // First pass: the channel already has a slot in a paired transmit flow, so only the
            // sink changes. Example: slot 3 in an 8-slot receive flow adds the listener at slot 3
            // with one ModifySinkFlow.
            foreach (TransmitFlowModel transmitFlow in transmitFlows)
            {
                // A transmit flow and a receive flow pair up through the receive port they share.
                ReceiveFlowModel receiveFlow = receiveFlows.FirstOrDefault(x => x.ReceivePort == transmitFlow.ReceivePort);
                int slot = transmitFlow.GetSlotPosition(transmitChannel);
                // The slot must exist in the receive flow, or the listener would point past its
                // slots.
                if (null != receiveFlow && FlowConstants.INVALID_SLOT_POSITION != slot && slot < receiveFlow.SlotCount)
                {
                    RxChannelsModel rxChannels = receiveFlow.ReceiveChannels;
                    rxChannels.AddListenChannels(slot, newListeners);
                    return commands.AddCommand(CommandsEnum.ModifySinkFlow, receiveAudioDevice.ReferenceId, transmitAudioDevice.HostIpAddress, receiveFlow.ReceivePort, receiveFlow.FlowID, rxChannels);
                }
            }

            // Second pass: the channel goes into a free slot of a paired transmit flow. This is
            // used only when the receive flow has that slot and nobody listens there yet.
            foreach (TransmitFlowModel transmitFlow in transmitFlows)
            {
                ReceiveFlowModel receiveFlow = receiveFlows.FirstOrDefault(x => x.ReceivePort == transmitFlow.ReceivePort);
                if (null != receiveFlow)
                {
                    TxChannelsModel txChannels = transmitFlow.TransmitChannels;
                    int slot = txChannels.AddChannel(transmitChannel);
                    if (slot >= 0 && slot < receiveFlow.SlotCount && 0 == receiveFlow.Slots[slot].ReceiveChannels.Count)
                    {
                        RxChannelsModel rxChannels = receiveFlow.ReceiveChannels;
                        rxChannels.AddListenChannels(slot, newListeners);
                        // Source and sink are modified in one batch, so the new slot carries audio
                        // only after both are executed.
                        return commands.AddCommand(CommandsEnum.ModifySourceFlow, transmitAudioDevice.ReferenceId, receiveAudioDevice.HostIpAddress, transmitFlow.ReceivePort, transmitFlow.FlowID, txChannels) &&
                               commands.AddCommand(CommandsEnum.ModifySinkFlow, receiveAudioDevice.ReferenceId, transmitAudioDevice.HostIpAddress, receiveFlow.ReceivePort, receiveFlow.FlowID, rxChannels);
                    }
                }
            }

            // Third option: a new flow pair on the receiver's first free receive port.
            List<ushort> freePorts = receiveAudioDevice.ReceivePorts;
            if (0 == freePorts.Count)
            {
                OcfHostInterface.LogError("No free receive port left on {0}", receiveAudioDevice.Name);
                return false;
            }
            ushort port = freePorts[0];
            // The source flow targets the receiver's host IP and the sink expects the
            // transmitter's host IP, both on the same port. Each gets its own temporary id, since
            // the devices assign real ids only once the flows exist.
            return commands.AddCommand(CommandsEnum.CreateSourceFlow, transmitAudioDevice.ReferenceId, receiveAudioDevice.HostIpAddress, port,
                                       new TxChannelsModel(transmitChannel, FlowConstants.MAX_NR_SLOTS_PER_FLOW), transmitAudioDevice.LatencyInformation.MinTxLatency, NextTempFlowId()) &&
                   commands.AddCommand(CommandsEnum.CreateSinkFlow, receiveAudioDevice.ReferenceId, transmitAudioDevice.HostIpAddress, port,
                                       new RxChannelsModel(FlowConstants.MAX_NR_SLOTS_PER_FLOW, 0, newListeners), receiveAudioDevice.LatencyInformation.CurRxLatency, NextTempFlowId());
        }

        /// <summary>
        /// Uses the multicast flow that already carries the transmit channel, else one with a free
        /// slot, else creates one on a multicast address not in use; the receivers join it.
        /// </summary>
        private bool AddMulticastCommands(AsyncCommandHelper commands, DeviceProxy transmitDevice, TransmitAudioChannelModel transmitChannel,
                                          List<ReceiveAudioChannelModel> receiveChannels)
        {
            AudioDeviceModel transmitAudioDevice = transmitDevice.AudioDevice;
            List<TransmitFlowModel> transmitFlows = Snapshot(transmitDevice, transmitAudioDevice.MulticastTransmitFlows);
            bool success = true;

            // Preferred choice: a multicast flow that already carries the channel, which keeps its
            // slot.
            TransmitFlowModel transmitFlow = transmitFlows.FirstOrDefault(x => FlowConstants.INVALID_SLOT_POSITION != x.GetSlotPosition(transmitChannel));
            int slot = null != transmitFlow ? transmitFlow.GetSlotPosition(transmitChannel) : FlowConstants.INVALID_SLOT_POSITION;
            if (null == transmitFlow)
            {
                foreach (TransmitFlowModel flow in transmitFlows)
                {
                    TxChannelsModel txChannels = flow.TransmitChannels;
                    slot = txChannels.AddChannel(transmitChannel);
                    // A negative slot means the flow has no room, so the search moves on to the
                    // next flow.
                    if (slot >= 0)
                    {
                        transmitFlow = flow;
                        success = commands.AddCommand(CommandsEnum.ModifySourceFlow, transmitAudioDevice.ReferenceId, flow.DestinationIpAddress, flow.ReceivePort, flow.FlowID, txChannels);
                        break;
                    }
                }
            }

            string multicastIpAddress;
            ushort port;
            ushort slotCount;
            if (null != transmitFlow)
            {
                multicastIpAddress = transmitFlow.DestinationIpAddress;
                port = transmitFlow.ReceivePort;
                slotCount = transmitFlow.SlotCount;
            }
            else
            {
                // No usable flow: a new one on an unused multicast address and the fixed multicast
                // port, full size, with the channel at slot 0.
                multicastIpAddress = NextMulticastIpAddress();
                port = FlowConstants.MULTICAST_PORT;
                slotCount = FlowConstants.MAX_NR_SLOTS_PER_FLOW;
                slot = 0;
                success = commands.AddCommand(CommandsEnum.CreateSourceFlow, transmitAudioDevice.ReferenceId, multicastIpAddress, port,
                                              new TxChannelsModel(transmitChannel, slotCount), transmitAudioDevice.LatencyInformation.MinTxLatency, NextTempFlowId());
            }

            // Receive channels are grouped by device, so each device gets a single sink command
            // that covers all its listeners.
            foreach (IGrouping<Guid, ReceiveAudioChannelModel> listeners in receiveChannels.GroupBy(x => x.DeviceReferenceId))
            {
                DeviceProxy receiveDevice = DeviceManager.Instance.FindDeviceProxyById(listeners.Key);
                AudioDeviceModel receiveAudioDevice = receiveDevice.AudioDevice;
                List<ReceiveAudioChannelModel> newListeners = listeners.ToList();
                // A device that already has a sink on this multicast address gets the listeners
                // added. Otherwise a new sink with a temporary id is created.
                ReceiveFlowModel receiveFlow = Snapshot(receiveDevice, receiveAudioDevice.MulticastReceiveFlows).FirstOrDefault(x => x.DestinationIpAddress == multicastIpAddress);
                if (null != receiveFlow)
                {
                    RxChannelsModel rxChannels = receiveFlow.ReceiveChannels;
                    rxChannels.AddListenChannels(slot, newListeners);
                    // After a failure, later commands are not queued, because of the
                    // short-circuit.
                    success = success && commands.AddCommand(CommandsEnum.ModifySinkFlow, receiveAudioDevice.ReferenceId, multicastIpAddress, port, receiveFlow.FlowID, rxChannels);
                }
                else
                {
                    success = success && commands.AddCommand(CommandsEnum.CreateSinkFlow, receiveAudioDevice.ReferenceId, multicastIpAddress, port,
                                                             new RxChannelsModel(slotCount, slot, newListeners), receiveAudioDevice.LatencyInformation.CurRxLatency, NextTempFlowId());
                }
            }
            return success;
        }

        /// <summary>
        /// Queues the commands that disconnect the receive channel from whatever it receives.
        /// Returns false when the channel has no connection.
        /// </summary>
        private bool AddRemoveCommands(AsyncCommandHelper commands, DeviceProxy receiveDevice, ReceiveAudioChannelModel receiveChannel)
        {
            AudioDeviceModel receiveAudioDevice = receiveDevice.AudioDevice;
            Guid receiveDeviceId = receiveAudioDevice.ReferenceId;
            bool added = false;

            // Each connection type is removed in its own way. Any other type queues nothing and
            // returns false.
            switch (receiveChannel.ChannelConnectionInformation.ConnectionType)
            {
                case ConnectionType.Unicast:
                case ConnectionType.Multicast:
                {
                    bool multicast = ConnectionType.Multicast == receiveChannel.ChannelConnectionInformation.ConnectionType;
                    // The sink flow is found by the receive channel's slot in it, searching
                    // multicast or unicast flows by connection type.
                    ReceiveFlowModel receiveFlow = Snapshot(receiveDevice, multicast ? receiveAudioDevice.MulticastReceiveFlows : receiveAudioDevice.UnicastReceiveFlows)
                                                   .FirstOrDefault(x => FlowConstants.INVALID_SLOT_POSITION != x.GetSlotPosition(receiveChannel));
                    if (null != receiveFlow)
                    {
                        RxChannelsModel rxChannels = receiveFlow.ReceiveChannels;
                        // The slot the channel held is kept so the matching transmit slot can be
                        // freed below.
                        int slot = rxChannels.RemoveChannel(receiveChannel);
                        // Only unicast sinks have a paired source to tidy up. Multicast source
                        // flows are not touched here.
                        TransmitFlowModel transmitFlow = multicast ? null : FlowManager.Instance.FindUnicastTransmitFlow(receiveFlow);
                        // With the last listener gone, the sink is deleted, and its unicast source
                        // too. The result reflects only the sink command.
                        if (0 == rxChannels.ChannelsInFlow)
                        {
                            added = commands.AddCommand(CommandsEnum.DeleteRxFlow, receiveDeviceId, receiveFlow.DestinationIpAddress, receiveFlow.ReceivePort, receiveFlow.FlowID);
                            if (null != transmitFlow)
                            {
                                commands.AddCommand(CommandsEnum.DeleteTxFlow, transmitFlow.DeviceReferenceID, transmitFlow.DestinationIpAddress, transmitFlow.ReceivePort, transmitFlow.FlowID);
                            }
                        }
                        else
                        {
                            // Other listeners remain, so the sink is only modified to drop this
                            // channel.
                            added = commands.AddCommand(CommandsEnum.ModifySinkFlow, receiveDeviceId, receiveFlow.DestinationIpAddress, receiveFlow.ReceivePort, receiveFlow.FlowID, rxChannels);
                            // The transmit slot is freed once nobody listens to it any more.
                            if (null != transmitFlow && slot >= 0 && !rxChannels.HasListenersAtIndex(slot))
                            {
                                TxChannelsModel txChannels = transmitFlow.TransmitChannels;
                                txChannels.RemoveChannel(slot);
                                commands.AddCommand(CommandsEnum.ModifySourceFlow, transmitFlow.DeviceReferenceID, transmitFlow.DestinationIpAddress, transmitFlow.ReceivePort, transmitFlow.FlowID, txChannels);
                            }
                        }
                    }
                    break;
                }
                case ConnectionType.Local:
                {
                    // The local flow is the one whose receive channels include this channel.
                    LocalFlowModel localFlow = Snapshot(receiveDevice, receiveAudioDevice.LocalFlows).FirstOrDefault(x => x.ReceiveChannels.Contains(receiveChannel));
                    if (null != localFlow)
                    {
                        added = commands.AddCommand(CommandsEnum.DeleteLocalFlow, receiveDeviceId, receiveAudioDevice.HostIpAddress, (ushort)0,
                                                    localFlow.FlowID, receiveChannel.ONo, receiveChannel.ChannelPosition);
                    }
                    break;
                }
                case ConnectionType.LabelBased:
                    // Label-based connections are removed with a one-channel Rx model of the
                    // receive channel.
                    added = commands.AddCommand(CommandsEnum.DeleteLabelBased, receiveDeviceId, receiveAudioDevice.HostIpAddress, (ushort)0,
                                                new RxChannelsModel(receiveChannel, 1));
                    break;
            }
            return added;
        }

        #endregion Routing

        #region Helpers

        private ushort NextTempFlowId()
        {
            // The lock matters because the counter is shared state, even though most callers run
            // on the worker.
            lock (m_locker)
            {
                ushort flowId = m_nextTempFlowId;
                // Counts down and wraps. 0xFFFF, 0xFFFE and so on down to 0xF000 are returned,
                // then the next call returns 0xFFFF again, giving 4096 ids per cycle.
                m_nextTempFlowId = (ushort)(m_nextTempFlowId > TEMP_FLOW_ID_START ? m_nextTempFlowId - 1 : ushort.MaxValue);
                return flowId;
            }
        }

        /// <summary>
        /// The first address from the default multicast address on that no multicast flow uses.
        /// </summary>
        private static string NextMulticastIpAddress()
        {
            // The address bytes are incremented in place until an address is found that
            // FlowManager reports unused.
            byte[] address = System.Net.IPAddress.Parse(FlowConstants.MULTICAST_IP).GetAddressBytes();
            string multicastIpAddress = FlowConstants.MULTICAST_IP;
            while (FlowManager.Instance.IsMulticastAddressUsed(multicastIpAddress))
            {
                // Adds one with carry from the last byte; for example a.b.c.255 becomes
                // a.b.(c+1).0. Because the loop stops at i > 0, the first byte never changes.
                for (int i = address.Length - 1; i > 0 && 0 == ++address[i]; i--)
                {
                }
                multicastIpAddress = new System.Net.IPAddress(address).ToString();
            }
            return multicastIpAddress;
        }

        /// <summary>
        /// Copies a flow list of a device under the device lock, so the copy can be read while
        /// the flow change events update the device.
        /// </summary>
        private static List<T> Snapshot<T>(DeviceProxy device, IEnumerable<T> items)
        {
            // The unlock sits in finally, so the device lock is released even when copying throws.
            device.Lock();
            try
            {
                return items.ToList();
            }
            finally
            {
                device.Unlock();
            }
        }

        private static bool WaitForChannelState(Func<bool> reached)
        {
            int waited = 0;
            // Time is counted in sleep steps, not by a clock, so the real wait can run past 5000
            // ms. The worker blocks meanwhile, and queued jobs wait.
            while (!reached() && waited < CONNECTION_WAIT_TIME)
            {
                Thread.Sleep(CONNECTION_POLL_TIME);
                waited += CONNECTION_POLL_TIME;
            }
            // Checks once more after the loop, so a state reached during the last sleep still
            // counts.
            return reached();
        }

        private void OnProcessingFinished(Guid receiveChannelReferenceId, bool success)
        {
            // Copied to a local for the same reason as in CleanupInternal.
            var handler = ProcessingFinished;
            if (handler != null)
            {
                handler(this, new ProcessingFinishedEventArgs(receiveChannelReferenceId, success));
            }
        }

        #endregion Helpers

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_threadPool != null)
            {
                // The worker is stopped before it is disposed. Setting the field to null makes a
                // second Dispose do nothing.
                m_threadPool.Terminate();
                m_threadPool.Dispose();
                m_threadPool = null;
            }
        }

        #endregion IDisposable Members
    }
}
