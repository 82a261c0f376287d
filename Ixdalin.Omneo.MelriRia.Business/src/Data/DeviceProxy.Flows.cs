/*
 * Implements the flow operations of the device proxy and keeps the device's flow model in step
 * with flow notifications. Delete and modify requests go to m_omneoNetworkDanteProxy when it is
 * set, or else to m_danteNode; EndCreateSinkFlow has only the m_omneoNetworkDanteProxy path. On
 * the m_omneoNetworkDanteProxy path an operation is split: a Begin call returns a handle, and the
 * matching End call takes that handle to read the outcome. On the m_danteNode path the Begin call
 * finishes the work synchronously, and the End calls then return false. The Update and Remove
 * methods change m_audioDevice's flow lists and FlowManager together while holding m_deviceLocker,
 * and they do nothing until the device exists and IsInitialized() is true.
 */
namespace Ixdalin.Omneo.MelriRia.Business.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Domain.Models;
    using Domain.Helpers.Converters;
    using Domain.Enums;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Workers.Networking;
    using Oca.HostInterface.Interfaces;
    using Ixdalin.Omneo.DataTypes.Network;
    using Ixdalin.Omneo.MelriRia.Business.Services;
    using Oca.Occ.DataTypes.Network.Media;

    partial class DeviceProxy
    {
        /// <summary>
        /// Called after all the configured sinks have been created (but before the activated sinks are actually sinks) of a new sink flow.
        /// Latency has been modified (if needed) in this event handler by using the request OCA_NMP_LATENCY_SET_LATENCY_REQUEST.
        /// </summary>
        /// <param name="handle">The handle to complete the request (required parameter).</param>
        /// <param name="flowId">The flow id.</param>
        /// <returns>true if successful</returns>
        public bool EndCreateSinkFlow(OcaUint32 handle, out OcaUint16 flowId)
        {
            // With no m_omneoNetworkDanteProxy there is no other path here, so the method returns
            // false and flowId stays 0.
            bool ret = false;
            flowId = 0;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // Only OCA_STATUS_OK counts as success; flowId then holds what the remote call
                // wrote, and any other status is logged and gives false.
                OcaStatus status = m_omneoNetworkDanteProxy.EndCreateSinkFlow(handle, out flowId);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    OcfHostInterface.LogError("EndCreateSinkFlow returns {0}", status);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Called to delete a direct flow.
        /// </summary>
        /// <param name="flowId">FlowId</param>
        /// <param name="handle">Handle returned from completion routing (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool BeginDeleteDirectFlow(ushort flowId, out OcaUint32 handle)
        {
            // The handle starts at 0 and only the remote path fills it, so a caller on the
            // m_danteNode path gets 0 back.
            bool ret = false;
            handle = 0;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // The handle filled here must be passed to EndDeleteDirectFlow to complete the
                // deletion.
                ret = (bool)m_omneoNetworkDanteProxy.BeginDeleteDirectFlow(flowId, out handle, IntPtr.Zero);
            }
            else if (null != m_danteNode)
            {
                // The m_danteNode path deletes synchronously and leaves the handle at 0, so no End
                // call is needed; EndDeleteDirectFlow would return false without
                // m_omneoNetworkDanteProxy.
                ret = m_danteNode.DeleteSinkSourceFlow(flowId, false);
            }
            else
            {
                // With neither backend present nothing is sent and the method returns false.
                OcfHostInterface.LogError("Both m_omneoNetworkDanteProxy and m_danteNode are null");
            }
            return ret;
        }

        /// <summary>
        /// Called to complete the deletion of a direct flow.
        /// </summary>
        /// <param name="handle">The handle to complete the request (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool EndDeleteDirectFlow(OcaUint32 handle)
        {
            // Success depends on m_omneoNetworkDanteProxy being set now, not on which path the
            // Begin call took.
            bool ret = false;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // Any status other than OCA_STATUS_OK is logged and turned into false.
                OcaStatus status = m_omneoNetworkDanteProxy.EndDeleteDirectFlow(handle);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    OcfHostInterface.LogError("EndDeleteDirectFlow returns {0}", status);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Called to delete a local flow.
        /// </summary>
        /// <param name="rxChannelPosition">0-based receive channel position</param>
        /// <param name="rxChannelOno">The receive channel Object No</param>
        /// <param name="proxy">The media port proxy to which this request is sent.</param>
        /// <param name="handle">Handle to complete the request (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool BeginDeleteLocalFlow(ushort rxChannelPosition, OcaONo rxChannelOno, out OcaNetworkMediaPortDanteProxy proxy, out OcaUint32 handle)
        {
            // Both out values start cleared, so every failing path returns a null proxy and a 0
            // handle.
            bool ret = false;
            handle = 0;
            proxy = null;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // A separate port proxy is created for the receive channel object number on the
                // current session; the caller owns it and must pass it to EndDeleteLocalFlow.
                proxy = new OcaNetworkMediaPortDanteProxy(m_sessionID, rxChannelOno);
                // Subscribing before the request is sent lets the shared handler see the response
                // to the delete.
                proxy.ResponseReceived += OnOmneoProxyResponseReceived;

                // no params for just deleting the connection

                if (!(bool)proxy.BeginDeleteConnection(1, out handle, IntPtr.Zero))
                {
                    // On failure the created proxy is still returned through the out parameter,
                    // subscribed to the handler.
                    OcfHostInterface.LogError("Failed to delete local flow");
                }
                else
                {
                    ret = true;
                }
            }
            else if (null != m_danteNode) // Local Action.
            {
                // The m_danteNode path uses the channel position and ignores rxChannelOno; the
                // remote path does the reverse.
                ret = m_danteNode.StopReceiving(rxChannelPosition);

            }
            else
            {
                // With neither backend present nothing is sent and the method returns false.
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }
            return ret;
        }

        /// <summary>
        /// Called to complete the deletion of a local flow.
        /// </summary>
        /// <param name="proxy">The same OcaNetworkMediaPortDanteProxy instance you used to call BeginDeleteLocalFlow.</param>
        /// <param name="handle">Handle returned from completion routing.</param>
        /// <returns>true if successful</returns>
        public bool EndDeleteLocalFlow(OcaNetworkMediaPortDanteProxy proxy, OcaUint32 handle)
        {
            // The null check runs before the backend check, so a null proxy throws even when
            // m_omneoNetworkDanteProxy is absent.
            if (null == proxy)
            {
                throw new ArgumentNullException("proxy");
            }
            bool ret = false;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // The request is completed on the port proxy from BeginDeleteLocalFlow, not on
                // m_omneoNetworkDanteProxy, yet this only runs when m_omneoNetworkDanteProxy is
                // set.
                OcaStatus status = proxy.EndDeleteConnection(handle);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    // The status is logged and turned into false; the proxy stays subscribed and
                    // is not disposed here.
                    OcfHostInterface.LogError("EndDeleteConnection returns {0}", status);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Called Modify the source flow
        /// </summary>
        /// <param name="flowId">FlowId</param>
        /// <param name="txChannels">The transmit channels.</param>
        /// <param name="handle">Handle returned from completion routing (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool BeginModifySourceFlow(ushort flowId, TxChannelsModel txChannels, out OcaUint32 handle)
        {
            // The argument check throws before either backend is consulted.
            if (null == txChannels)
            {
                throw new ArgumentNullException("txChannels");
            }
            bool ret = false;
            handle = 0;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // The model's IsOmneo flag must agree with which backend is set; on a mismatch the
                // request is not sent, the handle stays 0 and the method returns false.
                if (txChannels.IsOmneo)
                    ret = (bool)m_omneoNetworkDanteProxy.BeginModifySourceFlow(flowId, txChannels.OmneoObjects, out handle, IntPtr.Zero);
                else
                    OcfHostInterface.LogError("Proxy says OMNEO txChannels says DANTE");
            }
            else if (null != m_danteNode)
            {
                // The Dante channel list is wrapped in a read-only view, not copied, and the node
                // completes the change synchronously with no handle.
                if (txChannels.IsOmneo == false)
                    ret = m_danteNode.ModifySourceFlow(flowId, new ReadOnlyCollection<ushort>(txChannels.DanteChannels));
                else
                    OcfHostInterface.LogError("Proxy says DANTE txChannels says OMNEO");
            }
            else
            {
                // With neither backend present nothing is sent and the method returns false.
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }

            return ret;
        }

        /// <summary>
        /// Called after the source flow is updated with a new sources (existing sink channels only).
        /// </summary>
        /// <param name="handle">The handle to complete the request (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool EndModifySourceFlow(OcaUint32 handle)
        {
            // Success depends on m_omneoNetworkDanteProxy being set now, so after a m_danteNode
            // Begin call this returns false.
            bool ret = false;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // Only OCA_STATUS_OK gives true; other statuses are logged.
                OcaStatus status = m_omneoNetworkDanteProxy.EndModifySourceFlow(handle);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    OcfHostInterface.LogError("EndModifySourceFlow returns {0}", status);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Called Modify the sink flow
        /// </summary>
        /// <param name="flowId">FlowId</param>
        /// <param name="rxChannels">The receive channels.</param>
        /// <param name="handle">Handle returned from completion routing (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool BeginModifySinkFlow(ushort flowId, RxChannelsModel rxChannels, out OcaUint32 handle)
        {
            // The argument check throws before either backend is consulted.
            if (null == rxChannels)
            {
                throw new ArgumentNullException("rxChannels");
            }
            bool ret = false;
            handle = 0;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // Unlike the source flow call, the sink flow call also sends ChannelsPerSlot along
                // with the object numbers.
                if (rxChannels.IsOmneo)
                    ret = (bool)m_omneoNetworkDanteProxy.BeginModifySinkFlow(flowId, rxChannels.ChannelsPerSlot, rxChannels.OmneoObjects, out handle, IntPtr.Zero);
                else
                    OcfHostInterface.LogError("Proxy says OMNEO but RxChannels says DANTE");
            }
            else if (null != m_danteNode)
            {
                // A receive model marked as OMNEO is refused on the m_danteNode path, and the
                // handle stays 0.
                if (rxChannels.IsOmneo == false)
                    ret = m_danteNode.ModifySinkFlow(flowId, new ReadOnlyCollection<ushort>(rxChannels.DanteChannels));
                else
                    OcfHostInterface.LogError("Proxy says DANTE but RxChannels says OMNEO");
            }
            else
            {
                // With neither backend present nothing is sent and the method returns false.
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }

            return ret;
        }

        /// <summary>
        /// Called to complete the modification of a sink flow.
        /// </summary>
        /// <param name="handle">The handle to complete the request (required parameter).</param>
        /// <returns>true if successful</returns>
        public bool EndModifySinkFlow(OcaUint32 handle)
        {
            // Success depends on m_omneoNetworkDanteProxy being set now; on the m_danteNode path
            // this returns false.
            bool ret = false;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                // Only OCA_STATUS_OK gives true; other statuses are logged.
                OcaStatus status = m_omneoNetworkDanteProxy.EndModifySinkFlow(handle);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    OcfHostInterface.LogError("EndModifySinkFlow returns {0}", status);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Called to delete a label based connection
        /// </summary>
        public bool BeginDeleteLabelBased(RxChannelsModel rxChannels, out OcaNetworkMediaPortDanteProxy proxy, out OcaUint32 handle)
        {
            // The argument check throws before either backend is consulted.
            if (null == rxChannels)
            {
                throw new ArgumentNullException("rxChannels");
            }
            // Both out values start cleared, so a refused request returns a null proxy and a 0
            // handle.
            bool ret = false;
            handle = 0;
            proxy = null;
            // Remote action
            if (null != m_omneoNetworkDanteProxy)
            {
                if (rxChannels.IsOmneo)
                {
                    // A port proxy is built only when the model holds exactly one object number;
                    // for example, two object numbers or a null list mean no request, a null proxy
                    // and false.
                    List<OcaONo> omneoObjects = rxChannels.OmneoObjects;
                    if ((null != omneoObjects) && (1 == omneoObjects.Count))
                    {
                        // The caller owns this port proxy and must pass it to EndDeleteLabelBased,
                        // which unsubscribes and disposes it.
                        proxy = new OcaNetworkMediaPortDanteProxy(m_sessionID, omneoObjects[0]);
                        // The subscription goes in before the request so the shared handler sees
                        // the response.
                        proxy.ResponseReceived += OnOmneoProxyResponseReceived;

                        if (!(bool)proxy.BeginDeleteConnection(1, out handle, IntPtr.Zero))
                        {
                            OcfHostInterface.LogError("Failed to delete label based connection");
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    OcfHostInterface.LogError("BeginDeleteLabelBased handle = {0}", handle);
                }
                else
                {
                    OcfHostInterface.LogError("Proxy says OMNEO but RxChannels says DANTE");
                }
            }
            else if (null != m_danteNode)
            {
                if (rxChannels.IsOmneo == false)
                {
                    // The channel sequence is read with Count and ElementAt, so it is walked again
                    // for each of those calls.
                    IEnumerable<ushort> channels = rxChannels.DanteChannels;
                    // The m_danteNode path wants exactly two values with 1 first, and stops
                    // receiving on the second; for example [1, 5] calls StopReceiving(5), while
                    // [2, 5] or [1] returns false without a log.
                    if ((channels != null) && (2 == channels.Count()) && (1 == channels.ElementAt(0)))
                    {
                        ret = m_danteNode.StopReceiving(channels.ElementAt(1));
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Proxy says DANTE but RxChannels says OMNEO");
                }
            }
            else
            {
                // With neither backend present nothing is sent and the method returns false.
                OcfHostInterface.LogError("(null == m_omneoNetworkDanteProxy) && (null == m_danteNode)");
            }

            return ret;
        }

        /// <summary>
        ///  Called to end the deletion of a label based connection
        /// </summary>
        public bool EndDeleteLabelBased(OcaNetworkMediaPortDanteProxy proxy, OcaUint32 handle)
        {
            // Unlike EndDeleteLocalFlow, a null proxy gives false here instead of throwing, and
            // m_omneoNetworkDanteProxy is not checked.
            bool ret = false;
            if (proxy != null)
            {
                // The status comes from the port proxy made in BeginDeleteLabelBased, using its
                // handle.
                OcaStatus status = proxy.EndDeleteConnection(handle);
                if (OcaStatus.OCA_STATUS_OK != status)
                {
                    OcfHostInterface.LogError("EndDeleteLabelBased returns {0}", status);
                }
                else
                {
                    ret = true;
                }

                // The handler is detached and the proxy disposed whatever the status, so the proxy
                // must not be used after this call.
                proxy.ResponseReceived -= OnOmneoProxyResponseReceived;
                proxy.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Releases the resources of this device proxy.
        /// </summary>
        public void Dispose()
        {
            // Disposal goes through the bool overload; SuppressFinalize then stops the finalizer
            // from running this cleanup again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the label based connection based on receive channel number in device.
        /// </summary>
        internal bool RemoveLabelBasedConnection(OcaONo receiveChannelONo)
        {
            // The method returns false until the device exists and is initialized, and also when
            // it has no label based connection collection.
            bool ret = false;
            if ((null != this.m_audioDevice) && (IsInitialized()))
            {
                // The lookup and the removal run under the same m_deviceLocker hold, so the found
                // channel cannot be changed by another locked update in between.
                lock (this.m_deviceLocker)
                {
                    if (null != m_audioDevice.LabelBasedConnections)
                    {
                        // The media port object number is turned into a receive channel model, and
                        // the removal is done by the overload that takes that channel.
                        ret = RemoveLabelBasedConnection(FindReceiveChannelByMediaPortNo(receiveChannelONo));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Applies four notified flow sets to the device model; each set is tagged unicast or
        /// multicast when it is passed on.
        /// </summary>
        internal void UpdateDirectFlows(
            ICollection<OmneoNetworkDanteFlow> unicastTransmitFlows,
            ICollection<OmneoNetworkDanteFlow> unicastReceiveFlows, 
            ICollection<OmneoNetworkDanteFlow> multicastTransmitFlows, 
            ICollection<OmneoNetworkDanteFlow> multicastReceiveFlows)
        {
            if ((null != this.m_audioDevice) && (this.IsInitialized()))
            {
                // One m_deviceLocker hold covers all four updates, so other locked code sees
                // either none or all of them.
                lock (this.m_deviceLocker)
                {
                    // The order is fixed: unicast transmit, unicast receive, multicast transmit,
                    // then multicast receive.
                    UpdateTransmitFlows(unicastTransmitFlows, Domain.Enums.ConnectionType.UnicastDirect);
                    UpdateReceiveFlows(unicastReceiveFlows, Domain.Enums.ConnectionType.UnicastDirect);
                    UpdateTransmitFlows(multicastTransmitFlows, Domain.Enums.ConnectionType.MulticastDirect);
                    UpdateReceiveFlows(multicastReceiveFlows, Domain.Enums.ConnectionType.MulticastDirect);
                }
            }
        }

        /// <summary>
        /// The change type decides how localFlows is read: ItemAdded gives the new flows,
        /// ItemDeleted gives the full set that remains, and ItemChanged gives replacement flows.
        /// </summary>
        internal void UpdateLocalFlows(ICollection<OmneoNetworkDanteLocalFlow> localFlows, OcaPropertyChangeType type)
        {
            if ((null != this.m_audioDevice) && (this.IsInitialized()))
            {
                lock (this.m_deviceLocker)
                {
                    if (type == OcaPropertyChangeType.ItemAdded)
                    {
                        foreach (OmneoNetworkDanteLocalFlow item in localFlows)
                        {
                            // The notified FlowId is cast to ushort so it can be compared with the
                            // model's FlowID.
                            ushort flowId = (ushort)item.FlowId;

                            // A flow whose id is already in the model is skipped, so repeated add
                            // notifications do not create duplicates.
                            if (this.m_audioDevice.LocalFlows.FirstOrDefault(x => x.FlowID == flowId) == null)
                            {
                                for (int i = 0; i < item.SinkMediaPorts.Count; i++)
                                {
                                    // Each sink media port of the new flow is resolved to its
                                    // receive channel model.
                                    ReceiveAudioChannelModel recvChan = FindReceiveChannelByMediaPortNo(item.SinkMediaPorts[i]);

                                    // A model flow with FlowID 0 that holds this channel is
                                    // treated as replaced; for example, adding flow 7 on ports A
                                    // and B removes a flow 0 that holds A's channel, at most one
                                    // such flow per port.
                                    LocalFlowModel localFlow = this.m_audioDevice.LocalFlows.FirstOrDefault(x => x.ReceiveChannels.Contains(recvChan) && (x.FlowID == 0));

                                    if (localFlow != null)
                                    {
                                        // The device list and FlowManager are always changed
                                        // together, which keeps them matching.
                                        this.m_audioDevice.LocalFlows.Remove(localFlow);
                                        FlowManager.Instance.RemoveLocalFlow(localFlow);
                                    }
                                }

                                // If conversion yields null nothing is added, though any matched
                                // FlowID 0 flows have already been removed.
                                LocalFlowModel recvFlow = ConvertToLocalFlowModel(item);
                                if (null != recvFlow)
                                {
                                    this.m_audioDevice.LocalFlows.Add(recvFlow);
                                    FlowManager.Instance.AddLocalFlow(recvFlow);
                                }
                            }
                        }
                    }
                    else if (type == OcaPropertyChangeType.ItemDeleted)
                    {
                        // Dead flows are collected first and removed in a second loop, so the
                        // collection being enumerated is not changed during the foreach.
                        List<LocalFlowModel> deadFlow = new List<LocalFlowModel>();

                        foreach (LocalFlowModel item in this.m_audioDevice.LocalFlows)
                        {
                            ushort flowId = item.FlowID;

                            // Every model flow whose id is not in the notified set is dropped; for
                            // example, model ids 3, 5 and 0 with notified id 5 remove 3 and 0.
                            if (null == localFlows.FirstOrDefault(x => (ushort)x.FlowId == flowId))
                            {
                                deadFlow.Add(item);
                            }
                        }

                        foreach (LocalFlowModel flowByFlowId in deadFlow)
                        {
                            this.m_audioDevice.LocalFlows.Remove(flowByFlowId);
                            // FlowManager loses the same flows as the device list, one by one.
                            FlowManager.Instance.RemoveLocalFlow(flowByFlowId);
                        }
                    }
                    else if (type == OcaPropertyChangeType.ItemChanged)
                    {
                        foreach (OmneoNetworkDanteLocalFlow item in localFlows)
                        {
                            ushort flowId = (ushort)item.FlowId;
                            // A changed flow is found by id and replaced, not edited, so the new
                            // model ends up last in LocalFlows.
                            LocalFlowModel flowForFlowId = this.m_audioDevice.LocalFlows.FirstOrDefault(x => x.FlowID == flowId);

                            if (flowForFlowId != null)
                            {
                                this.m_audioDevice.LocalFlows.Remove(flowForFlowId);
                                FlowManager.Instance.RemoveLocalFlow(flowForFlowId);
                                
                                 // The new model is built from the notification; if conversion
                                 // yields null the old flow stays removed and nothing replaces it.
                                 LocalFlowModel newFlow = ConvertToLocalFlowModel(item);
                                 if (null != newFlow)
                                 {
                                     this.m_audioDevice.LocalFlows.Add(newFlow);
                                     FlowManager.Instance.AddLocalFlow(newFlow);
                                 }
                            }
                            else
                            {
                                // Added as precaution if previous dictionary get's out-of-sync.
                                OcfHostInterface.LogWarning("Local flow administration of device out of sync with MelriRia");
                                // A changed flow with no model entry is handled as an add, so the
                                // model catches up with the device.
                                LocalFlowModel newFlow = ConvertToLocalFlowModel(item);
                                if (null != newFlow)
                                {
                                    this.m_audioDevice.LocalFlows.Add(newFlow);
                                    FlowManager.Instance.AddLocalFlow(newFlow);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other change type is only logged, and the model and FlowManager stay
                        // unchanged.
                        OcfHostInterface.LogError("Unexpected change type {0} received in UpdateLocalFlows", type.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Works like the object number overload but finds the receive channel by its position,
        /// with the same initialization and null checks.
        /// </summary>
        internal bool RemoveLabelBasedConnection(ushort receiveChannelPosition)
        {
            bool ret = false;
            if ((null != this.m_audioDevice) && (IsInitialized()))
            {
                lock (this.m_deviceLocker)
                {
                    if (null != m_audioDevice.LabelBasedConnections)
                    {
                        // The channel lookup and the removal share the m_deviceLocker hold.
                        ret = RemoveLabelBasedConnection(FindReceiveChannelByPosition(receiveChannelPosition));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Updates the direct transmit flow.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="destinationIpAddress">The destination ip address.</param>
        /// <param name="destinationPort">The destination port.</param>
        internal void UpdateDirectTransmitFlow(ushort flowId, ReadOnlyCollection<ushort> channels, string destinationIpAddress, ushort destinationPort)
        {
            if ((null != this.m_audioDevice) && (IsInitialized()))
            {
                // The conversion runs outside the lock; a null result means the flow is ignored
                // and nothing is locked.
                TransmitFlowModel transmitFlow = ConvertToTransmitFlowModel(flowId, channels, destinationIpAddress, destinationPort);

                if (null != transmitFlow)
                {
                    bool isAdd = false;

                    lock (this.m_deviceLocker)
                    {
                        // A flow counts as new until a matching id with equal contents is found.
                        isAdd = true;
                        // The list is chosen by the TransmitType the converter set, not by looking
                        // at the address here.
                        IList<TransmitFlowModel> transmitFlowModels = transmitFlow.TransmitType == Domain.Enums.ConnectionType.MulticastDirect ? this.m_audioDevice.MulticastTransmitFlows : this.m_audioDevice.UnicastTransmitFlows;
                        // Flows are matched by FlowID within the chosen list only, so an id can
                        // exist once in the unicast list and once in the multicast list.
                        TransmitFlowModel existingTransmitFlow = transmitFlowModels.FirstOrDefault(x => x.FlowID == transmitFlow.FlowID);
                        if (null != existingTransmitFlow)
                        {
                            // If Compare reports equal contents the flow is left as it is, so
                            // repeated notifications do not churn the list or FlowManager.
                            if (!existingTransmitFlow.Compare(transmitFlow))
                            {
                                // remove transmit flows with modified contents
                                transmitFlowModels.Remove(existingTransmitFlow);

                                // FlowManager is called with false after a removal and with true
                                // after an add, so it follows every change to the list.
                                UpdateDirectFlowInFlowManager(existingTransmitFlow, existingTransmitFlow.TransmitType, false);
                            }
                            else
                            {
                                // skip existing objects with same contents
                                isAdd = false;
                            }
                        }

                        // add new or modified transmit flows
                        if (isAdd)
                        {
                            transmitFlowModels.Add(transmitFlow);

                            // The new or modified flow is registered under its own TransmitType.
                            UpdateDirectFlowInFlowManager(transmitFlow, transmitFlow.TransmitType, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the direct receive flow.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="nrChannelsPerSlot">The nr channels per slot.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="destinationIpAddress">The destination ip address.</param>
        /// <param name="destinationPort">The destination port.</param>
        internal void UpdateDirectReceiveFlow(ushort flowId, ReadOnlyCollection<ushort> nrChannelsPerSlot, ReadOnlyCollection<ushort> channels, string destinationIpAddress, ushort destinationPort)
        {
            if ((null != this.m_audioDevice) && (IsInitialized()))
            {
                // The conversion runs outside the lock; a null result means the flow is ignored.
                ReceiveFlowModel receiveFlow = ConvertToReceiveFlowModel(flowId, nrChannelsPerSlot, channels, destinationIpAddress, destinationPort);

                if (null != receiveFlow)
                {
                    lock (this.m_deviceLocker)
                    {
                        // remove old items if id already exists
                        ConnectionType connectionType = destinationIpAddress.IsMulticastIP() ? Domain.Enums.ConnectionType.MulticastDirect : Domain.Enums.ConnectionType.UnicastDirect;
                        // The list and the connection type both come from whether the destination
                        // address is multicast, which differs from the transmit path that reads
                        // the converter's TransmitType.
                        IList<ReceiveFlowModel> receiveFlows = destinationIpAddress.IsMulticastIP() ? this.m_audioDevice.MulticastReceiveFlows : this.m_audioDevice.UnicastReceiveFlows;
                        // Flows are matched by FlowID within the chosen list only.
                        ReceiveFlowModel existingReceiveFlow = receiveFlows.FirstOrDefault(x => x.FlowID == receiveFlow.FlowID);
                        if (null != existingReceiveFlow)
                        {
                            // always remove and re-add
                            receiveFlows.Remove(existingReceiveFlow);

                            UpdateDirectFlowInFlowManager(existingReceiveFlow, connectionType, false);
                        }

                        // We must always add new/modified/unmodified direct receive flows since 
                        // possible that a corresponding direct transmit flow is modified (which triggers this update).
                        receiveFlows.Add(receiveFlow);

                        // FlowManager gets the re-added flow with the same connection type used to
                        // pick the list.
                        UpdateDirectFlowInFlowManager(receiveFlow, connectionType, true);
                    }
                }
            }
        }
    }
}
