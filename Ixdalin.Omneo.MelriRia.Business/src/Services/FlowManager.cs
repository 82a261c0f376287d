/*
 * Keeps one process-wide registry of device flows and pairs transmit and receive flows into
 * network flows under string keys. Unicast pairs hold one transmit and one receive flow, and
 * multicast groups hold one transmit flow and any number of receive flows. Local flows and label
 * based connections are kept in plain lists. After Initialize, DeviceManager's add and remove
 * events drive the Add and Remove methods, which can also be called directly. Every collection is
 * read and changed only under m_flowLocker. The Connections getter walks all four collections to
 * turn complete pairings into channel-to-channel connections, and Shutdown, also reached through
 * Dispose, unhooks the events and empties the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Business.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;

using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
    /// <summary>
    /// Central registry of the flows of all devices. Transmit and receive flows are paired into
    /// unicast and multicast network flows by their network flow keys; the network flow models set
    /// the connection information of the channels they carry.
    /// </summary>
    public class FlowManager : IDisposable
    {
        #region Static Interface

        /// <summary>
        /// Created once when the type is initialised; with the private constructor, this is the
        /// only instance.
        /// </summary>
        private static FlowManager s_instance = new FlowManager();

        public static FlowManager Instance
        {
            get { return s_instance; }
        }

        #endregion Static Interface

        #region Fields

        /// <summary>
        /// Guards all four collections below; every method that reads or changes them takes this
        /// lock first.
        /// </summary>
        private object m_flowLocker = new object();
        /// <summary>
        /// Set by Initialize and cleared by Shutdown, so the event handlers are subscribed at most
        /// once and unsubscribed only when they were subscribed.
        /// </summary>
        private bool m_bInitialized = false;
        /// <summary>
        /// Keyed by GenerateUnicastNetworkFlowKey, so a transmit flow and a receive flow that
        /// produce the same key end up in the same entry.
        /// </summary>
        private Dictionary<string, UnicastNetworkFlowModel> m_unicastNetworkFlows = new Dictionary<string, UnicastNetworkFlowModel>();
        /// <summary>
        /// Keyed by GenerateMulticastNetworkFlowKey; IsMulticastAddressUsed looks up a multicast
        /// address directly as a key here.
        /// </summary>
        private Dictionary<string, MulticastNetworkFlowModel> m_multicastNetworkFlows = new Dictionary<string, MulticastNetworkFlowModel>();
        private List<LocalFlowModel> m_localFlows = new List<LocalFlowModel>();
        /// <summary>
        /// May hold connections whose transmitter is not yet known; such entries are skipped by
        /// Connections until they become valid.
        /// </summary>
        private List<LabelBasedConnectionModel> m_labelBasedConnections = new List<LabelBasedConnectionModel>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the connections of all complete flows, keyed by device host name and channel.
        /// </summary>
        public ActiveConnections Connections
        {
            get
            {
                // The channel pairs are collected under the flow lock; the connections are made
                // after it, since that looks the devices up (and takes their locks).
                List<KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>> pairs = new List<KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>>();
                // A new ActiveConnections is built on every get, so callers receive a snapshot
                // rather than a live view.
                lock (m_flowLocker)
                {
                    // Half-filled unicast entries, with only a transmit or only a receive side,
                    // fail IsValid and contribute no connections.
                    foreach (UnicastNetworkFlowModel unicastNetworkFlow in m_unicastNetworkFlows.Values)
                    {
                        if (unicastNetworkFlow.IsValid())
                        {
                            AddFlowConnections(pairs, unicastNetworkFlow.TransmitFlowModel, unicastNetworkFlow.ReceiveFlowModel);
                        }
                    }

                    foreach (MulticastNetworkFlowModel multicastNetworkFlow in m_multicastNetworkFlows.Values)
                    {
                        if (multicastNetworkFlow.IsValid())
                        {
                            // One multicast transmit flow yields pairs for each of its receive
                            // flows, slot by slot, through AddFlowConnections.
                            foreach (ReceiveFlowModel receiveFlow in multicastNetworkFlow.ReceiveFlowModels)
                            {
                                AddFlowConnections(pairs, multicastNetworkFlow.TransmitFlowModel, receiveFlow);
                            }
                        }
                    }

                    foreach (LocalFlowModel localFlow in m_localFlows)
                    {
                        foreach (ReceiveAudioChannelModel receiveChannel in localFlow.ReceiveChannels)
                        {
                            if (receiveChannel != null)
                            {
                                // A local flow's receive channel names its transmitter by
                                // reference id, and that id is resolved only among the same local
                                // flow's transmit channels.
                                Guid transmitChannelId = receiveChannel.ChannelConnectionInformation.TransmitterConnectionReferenceId;
                                // If no transmit channel has that id, the pair is still added,
                                // with null as its transmit channel.
                                TransmitAudioChannelModel transmitChannel = localFlow.TransmitChannels.FirstOrDefault(x => x != null && x.ReferenceId.Equals(transmitChannelId));
                                pairs.Add(new KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>(transmitChannel, receiveChannel));
                            }
                        }
                    }

                    // Label based connections already hold both channel models, so a valid one
                    // adds exactly one pair.
                    foreach (LabelBasedConnectionModel labelBasedConnection in m_labelBasedConnections)
                    {
                        if (labelBasedConnection.IsValid())
                        {
                            pairs.Add(new KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>(labelBasedConnection.TransmitChannelModel, labelBasedConnection.ReceiveChannelModel));
                        }
                    }
                }

                // Runs outside the lock, so the flow models may change between collecting the
                // pairs and building the connections.
                ActiveConnections connections = new ActiveConnections();
                foreach (KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel> pair in pairs)
                {
                    connections.AddConnection(SingleConnectionHelper.CreateConnection(pair.Key, pair.Value));
                }
                return connections;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Private, so all access goes through Instance.
        /// </summary>
        private FlowManager()
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Follows the devices of the device manager: the flows a device brings along are added
        /// when it is added, and all its flows are dropped when it is removed.
        /// </summary>
        public void Initialize()
        {
            // Calling Initialize twice does not attach the handlers twice, because the flag makes
            // the second call a no-op.
            if (!m_bInitialized)
            {
                DeviceManager.Instance.DeviceAdded += OnDeviceAdded;
                DeviceManager.Instance.DeviceRemoved += OnDeviceRemoved;
                m_bInitialized = true;
            }
        }

        /// <summary>
        /// Also reached through Dispose. After it runs, Initialize can attach the handlers again on
        /// the same singleton.
        /// </summary>
        public void Shutdown()
        {
            if (m_bInitialized)
            {
                DeviceManager.Instance.DeviceAdded -= OnDeviceAdded;
                DeviceManager.Instance.DeviceRemoved -= OnDeviceRemoved;
                m_bInitialized = false;
            }
            // The collections are cleared even when Initialize was never called. RemoveConnection
            // is not called on the local flows or label based connections dropped here.
            lock (m_flowLocker)
            {
                m_unicastNetworkFlows.Clear();
                m_multicastNetworkFlows.Clear();
                m_localFlows.Clear();
                m_labelBasedConnections.Clear();
            }
        }

        public void AddUnicastFlow(IFlowModel flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }
            lock (m_flowLocker)
            {
                try
                {
                    // The key decides the pairing: a transmit flow and a receive flow whose keys
                    // match share one UnicastNetworkFlowModel.
                    string key = flow.GenerateUnicastNetworkFlowKey();
                    UnicastNetworkFlowModel unicastNetworkFlow;
                    TransmitFlowModel transmitFlow = flow as TransmitFlowModel;
                    ReceiveFlowModel receiveFlow = flow as ReceiveFlowModel;
                    // Adding the same transmit or receive instance again reaches neither branch
                    // below and changes nothing.
                    if (!m_unicastNetworkFlows.TryGetValue(key, out unicastNetworkFlow))
                    {
                        // The first flow with a new key creates the entry with only its own side
                        // filled. A flow that is neither transmit nor receive lands in the
                        // receive-side constructor with null.
                        unicastNetworkFlow = null != transmitFlow ? new UnicastNetworkFlowModel(transmitFlow, key) : new UnicastNetworkFlowModel(receiveFlow, key);
                        m_unicastNetworkFlows.Add(key, unicastNetworkFlow);
                    }
                    else if (null != transmitFlow && unicastNetworkFlow.TransmitFlowModel != transmitFlow)
                    {
                        // A newer transmit flow with the same key replaces the old one.
                        if (unicastNetworkFlow.TransmitFlowModel != null)
                        {
                            // true selects the transmit side, matching RemoveUnicastFlow. The old
                            // transmit flow is removed first, and the new one is then stored
                            // through UpdateNetworkFlow.
                            unicastNetworkFlow.RemoveFlow(true);
                        }
                        unicastNetworkFlow.UpdateNetworkFlow(transmitFlow);
                    }
                    else if (null != receiveFlow && unicastNetworkFlow.ReceiveFlowModel != receiveFlow)
                    {
                        if (unicastNetworkFlow.ReceiveFlowModel != null)
                        {
                            unicastNetworkFlow.RemoveFlow(false);
                        }
                        // The same replacement as for the transmit side, with false selecting the
                        // receive side. When the entry had no receive flow yet, only
                        // UpdateNetworkFlow runs.
                        unicastNetworkFlow.UpdateNetworkFlow(receiveFlow);
                    }
                }
                catch (ArgumentException e)
                {
                    // ArgumentException and its subclasses, such as ArgumentNullException, are
                    // logged rather than rethrown, so one bad flow does not stop a caller looping
                    // over a device's flows.
                    OcfHostInterface.LogError("Failed to add unicast flow {0} of device {1}: {2}", flow.FlowID, flow.DeviceReferenceID, e.Message);
                }
            }
        }

        public void RemoveUnicastFlow(IFlowModel flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }
            lock (m_flowLocker)
            {
                // The key is rebuilt from the flow itself, so it must produce the same key as when
                // the flow was added, or nothing is found.
                string key = flow.GenerateUnicastNetworkFlowKey();
                UnicastNetworkFlowModel unicastNetworkFlow;
                if (m_unicastNetworkFlows.TryGetValue(key, out unicastNetworkFlow))
                {
                    // The side is removed only when this exact instance is stored there. An older
                    // flow that has since been replaced under the same key leaves the entry
                    // untouched.
                    if (flow is TransmitFlowModel && unicastNetworkFlow.TransmitFlowModel == flow)
                    {
                        unicastNetworkFlow.RemoveFlow(true);
                    }
                    else if (flow is ReceiveFlowModel && unicastNetworkFlow.ReceiveFlowModel == flow)
                    {
                        unicastNetworkFlow.RemoveFlow(false);
                    }

                    // The entry is dropped only when both sides are gone; a remaining half stays
                    // and can still be reported by GetHalfFlows.
                    if (unicastNetworkFlow.IsEmpty())
                    {
                        m_unicastNetworkFlows.Remove(key);
                    }
                }
            }
        }

        public void AddMulticastFlow(IFlowModel flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }
            lock (m_flowLocker)
            {
                try
                {
                    // Many receive flows can share this key; they all collect under the one
                    // transmit flow of the group.
                    string key = flow.GenerateMulticastNetworkFlowKey();
                    MulticastNetworkFlowModel multicastNetworkFlow;
                    TransmitFlowModel transmitFlow = flow as TransmitFlowModel;
                    ReceiveFlowModel receiveFlow = flow as ReceiveFlowModel;
                    if (!m_multicastNetworkFlows.TryGetValue(key, out multicastNetworkFlow))
                    {
                        // A receive flow that arrives before its transmitter creates the group
                        // with no transmit flow, and it stays invalid until one is added.
                        multicastNetworkFlow = null != transmitFlow ? new MulticastNetworkFlowModel(transmitFlow, key) : new MulticastNetworkFlowModel(receiveFlow, key);
                        m_multicastNetworkFlows.Add(key, multicastNetworkFlow);
                    }
                    else if (null != transmitFlow && multicastNetworkFlow.TransmitFlowModel != transmitFlow)
                    {
                        // A different transmit flow goes straight to UpdateNetworkFlow, without
                        // the prior removal call that the unicast path makes.
                        multicastNetworkFlow.UpdateNetworkFlow(transmitFlow);
                    }
                    else if (null != receiveFlow)
                    {
                        // A receive flow is handed to AddReceiveFlow every time it is added to an
                        // existing group, with no instance check at this level.
                        multicastNetworkFlow.AddReceiveFlow(receiveFlow);
                    }
                }
                catch (ArgumentException e)
                {
                    OcfHostInterface.LogError("Failed to add multicast flow {0} of device {1}: {2}", flow.FlowID, flow.DeviceReferenceID, e.Message);
                }
            }
        }

        public void RemoveMulticastFlow(IFlowModel flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }
            lock (m_flowLocker)
            {
                // Unlike the unicast case, a receive flow is passed to RemoveReceiveFlow without
                // first checking that it belongs to this group.
                string key = flow.GenerateMulticastNetworkFlowKey();
                MulticastNetworkFlowModel multicastNetworkFlow;
                if (m_multicastNetworkFlows.TryGetValue(key, out multicastNetworkFlow))
                {
                    if (flow is TransmitFlowModel && multicastNetworkFlow.TransmitFlowModel == flow)
                    {
                        multicastNetworkFlow.RemoveTransmitFlow();
                    }
                    else if (flow is ReceiveFlowModel)
                    {
                        multicastNetworkFlow.RemoveReceiveFlow((ReceiveFlowModel)flow);
                    }

                    // The group is dropped only when IsEmpty reports it has neither a transmit
                    // flow nor receive flows left.
                    if (multicastNetworkFlow.IsEmpty())
                    {
                        m_multicastNetworkFlows.Remove(key);
                    }
                }
            }
        }

        public void AddLocalFlow(LocalFlowModel localFlow)
        {
            if (localFlow == null)
            {
                throw new ArgumentNullException("localFlow");
            }
            lock (m_flowLocker)
            {
                // A flow already in the list is ignored, so adding it twice neither duplicates it
                // nor rewrites its connection info.
                if (!m_localFlows.Contains(localFlow))
                {
                    m_localFlows.Add(localFlow);
                    // A flow handed back after RemoveLocalFlow has lost its connection info; it is
                    // set again, each receive channel fed by the transmit channel of its index.
                    if (localFlow.TransmitChannels.Count > 0 && localFlow.TransmitChannels[0] != null &&
                        !localFlow.TransmitChannels[0].ChannelConnectionInformation.LocalConnectionFlowReferenceId.Contains(localFlow.ReferenceID))
                    {
                        foreach (TransmitAudioChannelModel transmitChannel in localFlow.TransmitChannels)
                        {
                            if (transmitChannel != null)
                            {
                                transmitChannel.ChannelConnectionInformation.AddLocalFlowInfo(localFlow.ReferenceID);
                            }
                        }
                        // Receive channel i is fed by transmit channel i, and any surplus receive
                        // channels use the last transmit channel. For example, with 2 transmit and
                        // 4 receive channels, receive 0 gets transmit 0, and receives 1, 2 and 3
                        // get transmit 1. The Count > 0 check above keeps Count - 1 from being -1.
                        for (int i = 0; i < localFlow.ReceiveChannels.Count; i++)
                        {
                            TransmitAudioChannelModel transmitChannel = localFlow.TransmitChannels[Math.Min(i, localFlow.TransmitChannels.Count - 1)];
                            // Null slots on either side are skipped, leaving that receive channel
                            // without local flow info.
                            if (localFlow.ReceiveChannels[i] != null && transmitChannel != null)
                            {
                                localFlow.ReceiveChannels[i].ChannelConnectionInformation.MakeLocalFlowInfo(transmitChannel.ReferenceId, localFlow.ReferenceID, Domain.Enums.RoutingStates.Connected);
                            }
                        }
                    }
                }
            }
        }

        public void RemoveLocalFlow(LocalFlowModel localFlow)
        {
            if (localFlow == null)
            {
                throw new ArgumentNullException("localFlow");
            }
            lock (m_flowLocker)
            {
                // RemoveConnection runs only for a flow that was actually in the list, so removing
                // an unknown or already-removed flow does nothing.
                if (m_localFlows.Remove(localFlow))
                {
                    localFlow.RemoveConnection();
                }
            }
        }

        public void AddLabelBasedConnection(LabelBasedConnectionModel connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            // The transmitter is looked up before the flow lock is taken, since the lookup takes
            // the locks of the other devices.
            TransmitAudioChannelModel transmitChannel = connection.IsValid() ? null : DeviceManager.Instance.FindTransmitAudioChannel(connection.PortID, connection.NodeID);
            // The transmit channel found above is used only if the connection is new. A connection
            // already in the list keeps its current transmitter, even if the lookup found one.
            lock (m_flowLocker)
            {
                if (!m_labelBasedConnections.Contains(connection))
                {
                    m_labelBasedConnections.Add(connection);
                    // A null result, from a valid connection or a failed lookup, stores the
                    // connection without a transmitter; OnDeviceAdded can complete it later.
                    if (transmitChannel != null)
                    {
                        connection.UpdateTransmitChannel(transmitChannel);
                    }
                }
            }
        }

        public void RemoveLabelBasedConnection(LabelBasedConnectionModel connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            lock (m_flowLocker)
            {
                // RemoveConnection is called only when the connection was in the list.
                if (m_labelBasedConnections.Remove(connection))
                {
                    connection.RemoveConnection();
                }
            }
        }

        /// <summary>
        /// True when the transmit channel already feeds a unicast flow into the receive device.
        /// </summary>
        public bool HasUnicastConnectionToDevice(Guid receiveDeviceReferenceId, Guid transmitChannelReferenceId)
        {
            bool found = false;
            lock (m_flowLocker)
            {
                foreach (UnicastNetworkFlowModel unicastNetworkFlow in m_unicastNetworkFlows.Values)
                {
                    // IsValid is tested first, before both flow models are dereferenced. The
                    // search stops at the first matching unicast flow.
                    if (unicastNetworkFlow.IsValid() &&
                        unicastNetworkFlow.ReceiveFlowModel.DeviceReferenceID.Equals(receiveDeviceReferenceId) &&
                        unicastNetworkFlow.TransmitFlowModel.Contains(transmitChannelReferenceId))
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Counts the unicast network flows that carry the transmit channel.
        /// </summary>
        public int GetUnicastFlowCount(Guid transmitChannelReferenceId)
        {
            int count = 0;
            lock (m_flowLocker)
            {
                foreach (UnicastNetworkFlowModel unicastNetworkFlow in m_unicastNetworkFlows.Values)
                {
                    // Only the transmit side is checked, so a unicast entry still waiting for its
                    // receive flow is counted too.
                    if (unicastNetworkFlow.TransmitFlowModel != null && unicastNetworkFlow.TransmitFlowModel.Contains(transmitChannelReferenceId))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Returns the transmit and receive flows left without their other half for longer than
        /// the given time, and the multicast transmit flows that nobody receives.
        /// </summary>
        internal List<IFlowModel> GetHalfFlows(double timeout)
        {
            // The result is a new list built under the lock; callers can act on the returned
            // flows, for example by calling the Remove methods, without breaking this enumeration.
            List<IFlowModel> halfFlows = new List<IFlowModel>();
            lock (m_flowLocker)
            {
                foreach (UnicastNetworkFlowModel unicastNetworkFlow in m_unicastNetworkFlows.Values)
                {
                    // Needs exactly one side present: not valid, not empty, and LastChange greater
                    // than timeout. LastChange is compared directly, so timeout must be in the
                    // same unit as LastChange.
                    if (!unicastNetworkFlow.IsValid() && !unicastNetworkFlow.IsEmpty() && unicastNetworkFlow.LastChange > timeout)
                    {
                        // The present side is reported, with transmit preferred when both checks
                        // allow it.
                        halfFlows.Add(unicastNetworkFlow.TransmitFlowModel != null ? (IFlowModel)unicastNetworkFlow.TransmitFlowModel : unicastNetworkFlow.ReceiveFlowModel);
                    }
                }
                foreach (MulticastNetworkFlowModel multicastNetworkFlow in m_multicastNetworkFlows.Values)
                {
                    // Only groups that have a transmit flow but are still invalid are reported; a
                    // group holding only receive flows is never returned here.
                    if (!multicastNetworkFlow.IsValid() && multicastNetworkFlow.TransmitFlowModel != null && multicastNetworkFlow.LastChange > timeout)
                    {
                        halfFlows.Add(multicastNetworkFlow.TransmitFlowModel);
                    }
                }
            }
            return halfFlows;
        }

        /// <summary>
        /// Returns the transmit flow paired with the unicast receive flow, or null.
        /// </summary>
        internal TransmitFlowModel FindUnicastTransmitFlow(ReceiveFlowModel receiveFlow)
        {
            UnicastNetworkFlowModel unicastNetworkFlow;
            lock (m_flowLocker)
            {
                // A key match with only the receive side stored yields null, the same as no match
                // at all.
                return m_unicastNetworkFlows.TryGetValue(receiveFlow.GenerateUnicastNetworkFlowKey(), out unicastNetworkFlow) ? unicastNetworkFlow.TransmitFlowModel : null;
            }
        }

        /// <summary>
        /// True when the multicast address is used by a multicast network flow.
        /// </summary>
        internal bool IsMulticastAddressUsed(string multicastIpAddress)
        {
            lock (m_flowLocker)
            {
                // This holds only because the multicast dictionary is keyed by what
                // GenerateMulticastNetworkFlowKey returns, which must equal the address string
                // passed here.
                return m_multicastNetworkFlows.ContainsKey(multicastIpAddress);
            }
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Called with m_flowLocker held from the Connections getter; it only reads the flows and
        /// appends to the caller's list.
        /// </summary>
        private static void AddFlowConnections(List<KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>> pairs, TransmitFlowModel transmitFlow, ReceiveFlowModel receiveFlow)
        {
            // Slots pair by index: transmit slot n feeds the receive channels of receive slot n.
            int slotCount = Math.Min(transmitFlow.SlotCount, receiveFlow.SlotCount);
            // For example, with an 8-slot transmit flow and a 4-slot receive flow, only slots 0 to
            // 3 are paired and slots 4 to 7 are ignored.
            for (int i = 0; i < slotCount; i++)
            {
                // A slot with no transmit channel contributes nothing. A slot's transmit channel
                // can feed several receive channels, giving one pair per receive channel.
                TransmitAudioChannelModel transmitChannel = transmitFlow.Slots[i].TransmitChannel;
                if (transmitChannel != null)
                {
                    foreach (ReceiveAudioChannelModel receiveChannel in receiveFlow.Slots[i].ReceiveChannels)
                    {
                        pairs.Add(new KeyValuePair<TransmitAudioChannelModel, ReceiveAudioChannelModel>(transmitChannel, receiveChannel));
                    }
                }
            }
        }

        private void OnDeviceAdded(object sender, AudioDeviceEventArgs e)
        {
            DeviceProxy device = e.Device;
            // The device stays locked until finally, so its flow lists cannot change while they
            // are copied into the registry, and an exception still releases it.
            device.Lock();
            try
            {
                AudioDeviceModel audioDevice = device.AudioDevice;
                if (audioDevice != null)
                {
                    // The Add methods each take m_flowLocker on their own; each flow is added
                    // under a separate lock.
                    foreach (TransmitFlowModel flow in audioDevice.UnicastTransmitFlows)
                    {
                        AddUnicastFlow(flow);
                    }
                    foreach (ReceiveFlowModel flow in audioDevice.UnicastReceiveFlows)
                    {
                        AddUnicastFlow(flow);
                    }
                    foreach (TransmitFlowModel flow in audioDevice.MulticastTransmitFlows)
                    {
                        AddMulticastFlow(flow);
                    }
                    foreach (ReceiveFlowModel flow in audioDevice.MulticastReceiveFlows)
                    {
                        AddMulticastFlow(flow);
                    }
                    foreach (LocalFlowModel flow in audioDevice.LocalFlows)
                    {
                        AddLocalFlow(flow);
                    }
                    // Only this collection is checked for null before it is enumerated.
                    if (audioDevice.LabelBasedConnections != null)
                    {
                        foreach (LabelBasedConnectionModel connection in audioDevice.LabelBasedConnections)
                        {
                            AddLabelBasedConnection(connection);
                        }
                    }

                    // Label based connections waiting for a transmitter of this device are
                    // completed now.
                    lock (m_flowLocker)
                    {
                        // This scan also covers connections from this device added just above, as
                        // well as older ones waiting for a transmitter.
                        foreach (LabelBasedConnectionModel connection in m_labelBasedConnections)
                        {
                            if (!connection.IsValid() && connection.ReceiveChannelModel != null)
                            {
                                // The first transmit channel of the new device that
                                // IsReceivingFrom accepts completes the connection; connections
                                // with no receive channel are skipped.
                                TransmitAudioChannelModel transmitChannel = audioDevice.TxChannels.FirstOrDefault(x => connection.IsReceivingFrom(x));
                                if (transmitChannel != null)
                                {
                                    connection.UpdateTransmitChannel(transmitChannel);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs even when an Add call throws, so the device lock is never left held.
                device.Unlock();
            }
        }

        private void OnDeviceRemoved(object sender, AudioDeviceReferenceEventArgs e)
        {
            Guid deviceId = e.DeviceReferenceID;
            lock (m_flowLocker)
            {
                // ToList copies the values because the Remove calls below may delete dictionary
                // entries, and changing a Dictionary while enumerating it throws. Monitor locks
                // are reentrant, so the nested Remove calls take m_flowLocker again on the same
                // thread.
                foreach (UnicastNetworkFlowModel unicastNetworkFlow in m_unicastNetworkFlows.Values.ToList())
                {
                    if (unicastNetworkFlow.TransmitFlowModel != null && unicastNetworkFlow.TransmitFlowModel.DeviceReferenceID.Equals(deviceId))
                    {
                        RemoveUnicastFlow(unicastNetworkFlow.TransmitFlowModel);
                    }
                    // The receive side is checked separately from the transmit side, so a unicast
                    // entry with both sides on this device loses both and is then dropped as
                    // empty.
                    if (unicastNetworkFlow.ReceiveFlowModel != null && unicastNetworkFlow.ReceiveFlowModel.DeviceReferenceID.Equals(deviceId))
                    {
                        RemoveUnicastFlow(unicastNetworkFlow.ReceiveFlowModel);
                    }
                }
                foreach (MulticastNetworkFlowModel multicastNetworkFlow in m_multicastNetworkFlows.Values.ToList())
                {
                    // The matching receive flows are copied before removal, since
                    // RemoveReceiveFlow changes the collection being filtered.
                    foreach (ReceiveFlowModel receiveFlow in multicastNetworkFlow.ReceiveFlowModels.Where(x => x.DeviceReferenceID.Equals(deviceId)).ToList())
                    {
                        RemoveMulticastFlow(receiveFlow);
                    }
                    // Receive flows are removed first, so a group whose transmitter and receivers
                    // all sat on this device is dropped once the transmitter goes too.
                    if (multicastNetworkFlow.TransmitFlowModel != null && multicastNetworkFlow.TransmitFlowModel.DeviceReferenceID.Equals(deviceId))
                    {
                        RemoveMulticastFlow(multicastNetworkFlow.TransmitFlowModel);
                    }
                }
                foreach (LocalFlowModel localFlow in m_localFlows.Where(x => x.DeviceReferenceID.Equals(deviceId)).ToList())
                {
                    RemoveLocalFlow(localFlow);
                }
                // Copied first, because RemoveLabelBasedConnection removes items from the list.
                foreach (LabelBasedConnectionModel connection in m_labelBasedConnections.ToList())
                {
                    // A connection whose receiving device is removed is dropped entirely.
                    if (connection.DeviceReferenceID.Equals(deviceId))
                    {
                        RemoveLabelBasedConnection(connection);
                    }
                    else if (connection.TransmitDeviceReferenceID.Equals(deviceId))
                    {
                        // A connection that only lost its transmitter stays in the list. If it is
                        // no longer valid, the scan in OnDeviceAdded can match it against a later
                        // device's transmit channels.
                        connection.TransmitterConnectionLost();
                    }
                }
            }
        }

        #endregion Private Methods

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer, and Dispose(true) has already released everything, so
            // finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, nothing is done, since Shutdown touches managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Shutdown guards on its flag, so disposing more than once only clears the
                // already-empty collections again.
                Shutdown();
            }
        }

        #endregion IDisposable Members
    }
}
