/*
 * Keeps one device's flow lists in step with incoming flow data and mirrors every change into the
 * FlowManager singleton. The lists are multicast and unicast transmit and receive flows, local
 * flows and label-based connections. The internal methods act only when a device is present and
 * initialized, and they change the lists while holding m_deviceLocker. UpdateTransmitFlows and
 * UpdateReceiveFlows compare an incoming flow collection with the stored list and then add one
 * flow, remove one flow, or rebuild the whole list. Every direct-flow change ends in
 * UpdateDirectFlowInFlowManager, which picks the FlowManager call from the connection type and the
 * add/remove flag. Dispose releases the Dante node, the event handlers and the proxies.
 */
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.DataTypes.Network;
using Ixdalin.Omneo.MelriRia.Business.Data.EventHandler;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Managers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    public partial class DeviceProxy : IDisposable
    {
        #region Internal Methods

        /// <summary>
        /// Searches four lists in a fixed order (multicast transmit, unicast transmit, multicast
        /// receive, unicast receive) and removes only the first flow whose ID matches. FlowManager
        /// is then told about the removal with the type of the list the flow was found in. An
        /// unknown ID, a missing device or an uninitialized device leaves everything unchanged.
        /// </summary>
        internal void RemoveDirectFlow(ushort flowId)
        {
            if (m_audioDevice != null && IsInitialized())
            {
                bool flowRemoved = false;
                IFlowModel removedFlow = null;
                // Read only when flowRemoved is true, so this default never reaches FlowManager.
                ConnectionType connectionType = default(ConnectionType);

                lock (m_deviceLocker)
                {
                    TransmitFlowModel transmitFlow = m_audioDevice.MulticastTransmitFlows.FirstOrDefault(x => x.FlowID == flowId);
                    if (transmitFlow != null)
                    {
                        m_audioDevice.MulticastTransmitFlows.Remove(transmitFlow);
                        removedFlow = transmitFlow;
                        connectionType = ConnectionType.Multicast;
                        flowRemoved = true;
                    }

                    // Once a list has matched, the later lists are skipped, so an ID that also
                    // appears in a receive list stays there.
                    if (!flowRemoved)
                    {
                        transmitFlow = m_audioDevice.UnicastTransmitFlows.FirstOrDefault(x => x.FlowID == flowId);
                        if (transmitFlow != null)
                        {
                            m_audioDevice.UnicastTransmitFlows.Remove(transmitFlow);
                            removedFlow = transmitFlow;
                            connectionType = ConnectionType.Unicast;
                            flowRemoved = true;
                        }
                    }

                    if (!flowRemoved)
                    {
                        ReceiveFlowModel receiveFlow = m_audioDevice.MulticastReceiveFlows.FirstOrDefault(x => x.FlowID == flowId);
                        if (receiveFlow != null)
                        {
                            m_audioDevice.MulticastReceiveFlows.Remove(receiveFlow);
                            removedFlow = receiveFlow;
                            connectionType = ConnectionType.Multicast;
                            flowRemoved = true;
                        }
                    }

                    if (!flowRemoved)
                    {
                        ReceiveFlowModel receiveFlow = m_audioDevice.UnicastReceiveFlows.FirstOrDefault(x => x.FlowID == flowId);
                        if (receiveFlow != null)
                        {
                            m_audioDevice.UnicastReceiveFlows.Remove(receiveFlow);
                            removedFlow = receiveFlow;
                            connectionType = ConnectionType.Unicast;
                            flowRemoved = true;
                        }
                    }

                    if (flowRemoved)
                    {
                        // This runs inside the lock, so the list removal and the FlowManager
                        // update happen together for every holder of m_deviceLocker.
                        UpdateDirectFlowInFlowManager(removedFlow, connectionType, false);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the service browser reference or the device is missing; otherwise it
        /// asks for the service under the device name to be reconfirmed.
        /// </summary>
        internal void ReconfirmDanteOnlyDevice()
        {
            if (m_danteOnlyDeviceServiceBrowserReference != null && m_audioDevice != null)
            {
                m_danteOnlyDeviceServiceBrowserReference.ReconfirmService(m_audioDevice.Name);
            }
        }

        /// <summary>
        /// A missing or uninitialized device only logs an error. Otherwise the value is stored
        /// under the lock, and the change notification is raised after the lock is released.
        /// </summary>
        internal void UpdateCurrentRxLatency(uint currentRxLatency)
        {
            if (m_audioDevice != null && IsInitialized())
            {
                lock (m_deviceLocker)
                {
                    m_audioDevice.LatencyInformation.CurRxLatency = currentRxLatency;
                }
                AudioDevice.OnPropertyChanged("RxLatency");
                return;
            }
            OcfHostInterface.LogError("Failed to update current Rx latency for device.");
        }

        /// <summary>
        /// The list is created on first use. The connection is appended to the device and to
        /// FlowManager with no duplicate check, so adding the same connection twice records it
        /// twice. Nothing happens if the device is missing or not initialized.
        /// </summary>
        internal void AddLabelBasedConnection(LabelBasedConnectionModel connection)
        {
            if (m_audioDevice != null && IsInitialized())
            {
                lock (m_deviceLocker)
                {
                    if (m_audioDevice.LabelBasedConnections == null)
                    {
                        m_audioDevice.LabelBasedConnections = new List<LabelBasedConnectionModel>();
                    }
                    m_audioDevice.LabelBasedConnections.Add(connection);
                    FlowManager.Instance.AddLabelBasedConnection(connection);
                }
            }
        }

        /// <summary>
        /// Skips creation when the receive channel already belongs to a local flow with a non-zero
        /// FlowID. A flow with FlowID 0 that holds the channel does not block a new one.
        /// </summary>
        internal void AddLocalFlow(TransmitAudioChannelModel transmitChannel, ReceiveAudioChannelModel receiveChannel)
        {
            if (m_audioDevice != null && IsInitialized())
            {
                lock (m_deviceLocker)
                {
                    LocalFlowModel existingFlow = m_audioDevice.LocalFlows.FirstOrDefault(x => x.ReceiveChannels.Contains(receiveChannel) && x.FlowID != 0);
                    if (existingFlow == null)
                    {
                        // Builds a flow that links one transmit channel to one receive channel. If
                        // the helper returns null, neither the device nor FlowManager records
                        // anything.
                        LocalFlowModel localFlow = CreateSingleSlotLocalFlow(transmitChannel, receiveChannel, 0);
                        if (localFlow != null)
                        {
                            m_audioDevice.LocalFlows.Add(localFlow);
                            FlowManager.Instance.AddLocalFlow(localFlow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first local flow that contains the channel, whatever its FlowID. The flow is
        /// removed from the device list and from FlowManager. If it held more than one channel, it
        /// loses only this channel and is re-added to both. For example, with channels {A, B},
        /// removing A re-registers the flow with {B} at the end of the list, while a flow with only
        /// {A} is dropped entirely.
        /// </summary>
        internal void RemoveLocalFlow(ReceiveAudioChannelModel receiveChannel)
        {
            if (m_audioDevice != null && IsInitialized())
            {
                lock (m_deviceLocker)
                {
                    LocalFlowModel localFlow = m_audioDevice.LocalFlows.FirstOrDefault(x => x.ReceiveChannels.Contains(receiveChannel));
                    if (localFlow != null)
                    {
                        m_audioDevice.LocalFlows.Remove(localFlow);
                        FlowManager.Instance.RemoveLocalFlow(localFlow);
                        // Contains already matched, so a count other than 1 means two or more
                        // channels and the flow still has a channel left after this removal.
                        if (localFlow.ReceiveChannels.Count != 1)
                        {
                            localFlow.ReceiveChannels.Remove(receiveChannel);
                            m_audioDevice.LocalFlows.Add(localFlow);
                            FlowManager.Instance.AddLocalFlow(localFlow);
                        }
                    }
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Standard dispose pattern: work is done only when disposing is true. Each field is set to
        /// null after disposal, so a second call skips anything already released. The Dante node is
        /// detached before the handlers and proxies are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachDanteNode();
                if (m_omneoEventHandler != null)
                {
                    m_omneoEventHandler.Dispose();
                    m_omneoEventHandler = null;
                }
                if (m_omneoDanteNodeEventHandler != null)
                {
                    m_omneoDanteNodeEventHandler.Dispose();
                    m_omneoDanteNodeEventHandler = null;
                }
                if (m_omneoNetworkDanteProxy != null)
                {
                    m_omneoNetworkDanteProxy.Dispose();
                    m_omneoNetworkDanteProxy = null;
                }
                if (m_ocaMediaProxy != null)
                {
                    m_ocaMediaProxy.Dispose();
                    m_ocaMediaProxy = null;
                }
                if (m_ocaDeviceManagerProxy != null)
                {
                    m_ocaDeviceManagerProxy.Dispose();
                    m_ocaDeviceManagerProxy = null;
                }
                if (m_ocaNetworkDanteProxy != null)
                {
                    m_ocaNetworkDanteProxy.Dispose();
                    m_ocaNetworkDanteProxy = null;
                }
                if (m_omneoOcp1NetworkProxy != null)
                {
                    m_omneoOcp1NetworkProxy.Dispose();
                    m_omneoOcp1NetworkProxy = null;
                }
                if (m_ocaNetworkProxy != null)
                {
                    m_ocaNetworkProxy.Dispose();
                    m_ocaNetworkProxy = null;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds the first label-based connection whose receive channel compares equal (using ==)
        /// to the given one, then removes it from the device and from FlowManager. Returns false
        /// for a null channel, a null list or no match. The device itself is not null-checked, so
        /// callers must ensure it exists.
        /// </summary>
        private bool RemoveLabelBasedConnection(ReceiveAudioChannelModel receiveChannel)
        {
            bool connectionFound = false;
            if (receiveChannel != null && m_audioDevice.LabelBasedConnections != null)
            {
                LabelBasedConnectionModel connectionToRemove = null;
                foreach (LabelBasedConnectionModel connection in m_audioDevice.LabelBasedConnections)
                {
                    if (receiveChannel == connection.ReceiveChannelModel)
                    {
                        connectionToRemove = connection;
                        connectionFound = true;
                        break;
                    }
                }
                // The removal happens after the loop has exited, so the list is not changed while
                // it is being enumerated.
                if (connectionToRemove != null)
                {
                    m_audioDevice.LabelBasedConnections.Remove(connectionToRemove);
                    FlowManager.Instance.RemoveLabelBasedConnection(connectionToRemove);
                }
            }
            return connectionFound;
        }

        /// <summary>
        /// A null collection leaves the list untouched. If the counts differ, exactly one flow is
        /// added or removed. For example, stored {1,2} with incoming {1,2,3} adds flow 3, and
        /// stored {1,2,3} with incoming {1,3} removes flow 2. If the counts are equal, the list is
        /// rebuilt even when the IDs are identical.
        /// </summary>
        private void UpdateTransmitFlows(ICollection<OmneoNetworkDanteFlow> transmitFlows, ConnectionType type)
        {
            if (transmitFlows == null)
            {
                return;
            }

            // The stored list is chosen by connection type, and it is changed in place.
            IList<TransmitFlowModel> flows = ConnectionType.Multicast == type ? m_audioDevice.MulticastTransmitFlows : m_audioDevice.UnicastTransmitFlows;
            bool flowAdded = true;
            TransmitFlowModel changedFlow = null;
            ushort flowId = 0;

            if (transmitFlows.Count != flows.Count)
            {
                // Adds only the first incoming flow whose ID is missing and which converts to a
                // non-null model. If two new flows arrive together, the second waits for a later
                // call.
                if (transmitFlows.Count > flows.Count)
                {
                    foreach (OmneoNetworkDanteFlow danteFlow in transmitFlows)
                    {
                        flowId = (ushort)danteFlow.FlowId;
                        if (flows.FirstOrDefault(x => x.FlowID == flowId) == null)
                        {
                            changedFlow = this.ConvertToTransmitFlowModel(danteFlow, type);
                            if (changedFlow != null)
                            {
                                flows.Add(changedFlow);
                                // The break ends the loop once one flow has been added, so at most
                                // one addition is made per call.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Removes only the first stored flow whose ID is absent from the incoming
                    // data. Incoming empty with stored {4,5} removes 4 alone.
                    foreach (TransmitFlowModel flow in flows)
                    {
                        flowId = flow.FlowID;
                        if (transmitFlows.FirstOrDefault(x => (ushort)x.FlowId == flowId) == null)
                        {
                            // The break on the next lines runs right after Remove, so the
                            // enumerator never advances over the changed list.
                            flows.Remove(flow);
                            changedFlow = flow;
                            flowAdded = false;
                            break;
                        }
                    }
                }

                // If conversion failed for every missing flow, changedFlow stays null and
                // FlowManager is not called.
                if (changedFlow != null)
                {
                    UpdateDirectFlowInFlowManager(changedFlow, type, flowAdded);
                }
            }
            else
            {
                // Every old flow is removed from FlowManager before the list is cleared. Each flow
                // that converts successfully is then added back and reported, and flows that fail
                // to convert are left out. Stored {1,2} with incoming {1,3} ends as {1,3}.
                foreach (TransmitFlowModel flow in flows)
                {
                    UpdateDirectFlowInFlowManager(flow, type, false);
                }
                flows.Clear();
                foreach (OmneoNetworkDanteFlow danteFlow in transmitFlows)
                {
                    changedFlow = this.ConvertToTransmitFlowModel(danteFlow, type);
                    if (changedFlow == null)
                    {
                        continue;
                    }
                    flows.Add(changedFlow);
                    UpdateDirectFlowInFlowManager(changedFlow, type, true);
                }
            }
        }

        /// <summary>
        /// Same algorithm as UpdateTransmitFlows, applied to the multicast or unicast receive list:
        /// one addition or removal when the counts differ, and a full rebuild when they are equal.
        /// </summary>
        private void UpdateReceiveFlows(ICollection<OmneoNetworkDanteFlow> receiveFlows, ConnectionType type)
        {
            if (receiveFlows == null)
            {
                return;
            }

            IList<ReceiveFlowModel> flows = ConnectionType.Multicast == type ? m_audioDevice.MulticastReceiveFlows : m_audioDevice.UnicastReceiveFlows;
            bool flowAdded = true;
            ReceiveFlowModel changedFlow = null;

            if (receiveFlows.Count != flows.Count)
            {
                ushort flowId = 0;
                // Adds the first missing ID whose conversion succeeds, then stops.
                if (receiveFlows.Count > flows.Count)
                {
                    foreach (OmneoNetworkDanteFlow danteFlow in receiveFlows)
                    {
                        flowId = (ushort)danteFlow.FlowId;
                        if (flows.FirstOrDefault(x => x.FlowID == flowId) == null)
                        {
                            changedFlow = this.ConvertToReceiveFlowModel(danteFlow, type);
                            if (changedFlow != null)
                            {
                                flows.Add(changedFlow);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Removes the first stored flow that is no longer reported. The break right
                    // after Remove keeps the enumeration valid.
                    foreach (ReceiveFlowModel flow in flows)
                    {
                        flowId = flow.FlowID;
                        if (receiveFlows.FirstOrDefault(x => (ushort)x.FlowId == flowId) == null)
                        {
                            flows.Remove(flow);
                            changedFlow = flow;
                            flowAdded = false;
                            break;
                        }
                    }
                }

                if (changedFlow != null)
                {
                    UpdateDirectFlowInFlowManager(changedFlow, type, flowAdded);
                }
            }
            else
            {
                // When the counts are equal, old flows are deregistered, the list is cleared, and
                // every convertible incoming flow is re-added and registered.
                foreach (ReceiveFlowModel flow in flows)
                {
                    UpdateDirectFlowInFlowManager(flow, type, false);
                }
                flows.Clear();
                foreach (OmneoNetworkDanteFlow danteFlow in receiveFlows)
                {
                    changedFlow = this.ConvertToReceiveFlowModel(danteFlow, type);
                    if (changedFlow == null)
                    {
                        continue;
                    }
                    flows.Add(changedFlow);
                    UpdateDirectFlowInFlowManager(changedFlow, type, true);
                }
            }
        }

        /// <summary>
        /// Routes the flow to the FlowManager add or remove method that matches its connection type
        /// and the flowAdded flag. For example, (Unicast, false) calls RemoveUnicastFlow.
        /// </summary>
        private void UpdateDirectFlowInFlowManager(IFlowModel directFlow, ConnectionType type, bool flowAdded)
        {
            switch (type)
            {
                case ConnectionType.Multicast:
                    if (flowAdded)
                    {
                        FlowManager.Instance.AddMulticastFlow(directFlow);
                        return;
                    }
                    FlowManager.Instance.RemoveMulticastFlow(directFlow);
                    return;
                case ConnectionType.Unicast:
                    if (flowAdded)
                    {
                        FlowManager.Instance.AddUnicastFlow(directFlow);
                        return;
                    }
                    FlowManager.Instance.RemoveUnicastFlow(directFlow);
                    return;
                // Any connection type other than multicast or unicast is ignored, and no
                // FlowManager call is made.
                default:
                    return;
            }
        }

        #endregion
    }
}
