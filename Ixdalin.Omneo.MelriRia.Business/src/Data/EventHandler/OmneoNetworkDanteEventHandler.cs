using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Omneo.Events;
using Oca.HostInterface.Interfaces;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.DataTypes.Network;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Agents.Events;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.ControlClasses;
using static Ixdalin.Omneo.Helpers.ManagedThreadPool;
using Converters = Ixdalin.Omneo.MelriRia.Domain.Helpers.Converters;
using Ixdalin.Omneo.MelriRia.Business.Helpers.Converters;

namespace Ixdalin.Omneo.MelriRia.Business.Data.EventHandler
{
    /// <summary>
    /// Event handler for OMNEO network dante events raised by a device
    /// </summary>
    internal class OmneoNetworkDanteEventHandler : IDisposable
    {
        #region Fields

        /// <summary>
        /// Event handler for omneo network dante events
        /// </summary>
        private Ixdalin.Omneo.Events.OmneoNetworkDanteEventHandler m_networkDanteEventHandler;

        /// <summary>
        /// The device proxy, where this instance of event handler is called on.
        /// </summary>
        private DeviceProxy m_owner;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OmneoNetworkDanteEventHandler"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        internal OmneoNetworkDanteEventHandler(DeviceProxy owner)
        {
            m_owner = owner;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize OMNEO network dante related event handlers 
        /// </summary>
        /// <param name="name">Name of OMNEO network dante event handler</param>
        /// <returns>returns true if initialize is successful, else false</returns>
        internal bool Initialize(string name)
        {
            bool resultOk = true;
            // If a handler already exists, this call does nothing and returns true.
            if (m_networkDanteEventHandler == null)
            {
                //Register event handlers
                m_networkDanteEventHandler = new Ixdalin.Omneo.Events.OmneoNetworkDanteEventHandler(OcaBlock.GetNewObjectNumber(), false, new OcaString(name));
                if (m_networkDanteEventHandler != null)
                {
                    SubscribeOmneoNetworkDanteEvents();
                    // The event handlers are attached before the object is added to the root
                    // block. If the add fails, they are detached and the handler is disposed, so
                    // the field is null again and a later call to Initialize can try again.
                    if (!OcaBlock.RootBlock.AddObject(m_networkDanteEventHandler))
                    {
                        UnSubscribeOmneoNetworkDanteEvents();
                        m_networkDanteEventHandler.Dispose();
                        m_networkDanteEventHandler = null;
                        resultOk = false;
                    }
                }
                else
                {
                    resultOk = false;
                }
            }

            return resultOk;
        }

        /// <summary>
        /// Terminates this instance
        /// </summary>
        internal void Terminate()
        {
            // This undoes Initialize in reverse order: detach the events, remove the object from
            // the root block by its object number, then dispose it. Setting the field to null
            // makes a second call do nothing.
            if (m_networkDanteEventHandler != null)
            {
                UnSubscribeOmneoNetworkDanteEvents();
                OcaBlock.RootBlock.RemoveObject(m_networkDanteEventHandler.ObjectNumber);
                m_networkDanteEventHandler.Dispose();
                m_networkDanteEventHandler = null;
            }
        }

        /// <summary>
        /// Adds the OMNEO network dante subscription.
        /// </summary>
        /// <returns>True if successful, else false</returns>
        internal bool AddOmneoNetworkDanteSubscription()
        {
            bool result = true;
            using (OcaSubscriptionManagerProxy subsManager = new OcaSubscriptionManagerProxy(m_owner.SessionID))
            {
                // This routes the remote object's property-changed event to the OnEvent method of
                // the local handler. The handler is used here without a null check, so Initialize
                // must have succeeded before this call.
                OcaStatus subscriptionStatus = subsManager.AddSubscription(
                      new OcaEvent(m_owner.RemoteNetworkDanteONo, OcaRootEventHandler.PropertyChangedEventID),
                      new OcaMethod(m_networkDanteEventHandler.ObjectNumber, OcaEventHandler.OnEventMethodID), null, OcaNotificationDeliveryMode.Reliable, null);
                if (subscriptionStatus != OcaStatus.OK)
                {
                    OcfHostInterface.LogError("Failed to add subscription for Omneo network dante with ONo: {0} for device {1} won't be monitored.", m_owner.RemoteNetworkDanteONo, m_owner.AudioDevice.Name);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the OMNEO network dante subscription
        /// </summary>
        internal void RemoveOmneoNetworkDanteSubscription()
        {
            // Removal is skipped when there is no local handler or the session is invalid. Without
            // either, there is nothing to unsubscribe through.
            if (m_networkDanteEventHandler != null && m_owner.SessionID != OcaSessionID.Invalid)
            {
                using (OcaSubscriptionManagerProxy subsManager = new OcaSubscriptionManagerProxy(m_owner.SessionID))
                {
                    // Remove subscription for omneo network dante changes
                    subsManager.RemoveSubscription(new OcaEvent(m_owner.RemoteNetworkDanteONo, OcaRootEventHandler.PropertyChangedEventID),
                          new OcaMethod(m_networkDanteEventHandler.ObjectNumber, OcaEventHandler.OnEventMethodID));
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Releases the event handler
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the local handler is disposed here. Detaching the events and removing the
            // object from the root block are done by Terminate.
            if (disposing)
            {
                if (m_networkDanteEventHandler != null)
                {
                    m_networkDanteEventHandler.Dispose();
                    m_networkDanteEventHandler = null;
                }
            }
        }
        #endregion

        #region Private members        

        /// <summary>
        /// Subscribe network dante events
        /// </summary>
        private void SubscribeOmneoNetworkDanteEvents()
        {
            if (m_networkDanteEventHandler != null)
            {
                m_networkDanteEventHandler.DirectFlowsChanged += OnDirectFlowsChanged;
                m_networkDanteEventHandler.LocalFlowsChanged += OnLocalFlowsChanged;
                m_networkDanteEventHandler.FlowsChanged += OnFlowsChanged;
                m_networkDanteEventHandler.LatencyChanged += OnLatencyChanged;
            }
        }

        /// <summary>
        /// UnSubscribe Network Dante events
        /// </summary>
        private void UnSubscribeOmneoNetworkDanteEvents()
        {
            if (m_networkDanteEventHandler != null)
            {
                m_networkDanteEventHandler.DirectFlowsChanged -= OnDirectFlowsChanged;
                m_networkDanteEventHandler.LocalFlowsChanged -= OnLocalFlowsChanged;
                m_networkDanteEventHandler.FlowsChanged -= OnFlowsChanged;
                m_networkDanteEventHandler.LatencyChanged -= OnLatencyChanged;
            }
        }

        /// <summary>
        /// Handles the DirectFlowsChanged event of the omneo network.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OmneoDirectFlowsChangedEventArgs"/> instance containing the event data.</param>
        void OnDirectFlowsChanged(object sender, OmneoDirectFlowsChangedEventArgs e)
        {
            // The work is handed to the EventDispatcher, so the update runs on its worker thread
            // and not on the thread that raised the notification. The internal method receives the
            // event args as args[0].
            EventDispatcher.Instance.DispatchEvent(OnDirectFlowsChangedInternal, e);
        }

        /// <summary>
        /// Handles the LocalFlowsChanged event of the omneo network.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OmneoLocalFlowsChangedEventArgs"/> instance containing the event data.</param>
        void OnLocalFlowsChanged(object sender, OmneoLocalFlowsChangedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnLocalFlowsChangedInternal, e);
        }

        /// <summary>
        /// Handles the Method flows changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OcaFlowsChangedEventArgs"/> instance containing the event data.</param>
        void OnFlowsChanged(object sender, OcaFlowsChangedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnFlowsChangedInternal, e);
        }

        /// <summary>
        /// Handles the latency changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OcaLatencyChangedEventArgs"/> instance containing the event data.</param>
        void OnLatencyChanged(object sender, OcaLatencyChangedEventArgs e)
        {
            EventDispatcher.Instance.DispatchEvent(OnLatencyChangedInternal, e);
        }

        /// <summary>
        /// Splits the full set of direct flows from the event into four lists and passes them to
        /// the owner together.
        /// </summary>
        private void OnDirectFlowsChangedInternal(object[] args)
        {
            OmneoDirectFlowsChangedEventArgs e = args[0] as OmneoDirectFlowsChangedEventArgs;
            if (e != null)
            {
                // New lists are built for every event. UpdateDirectFlows always receives all four,
                // and any of them may be empty, for example when no flows are left after an
                // ItemDeleted change.
                ICollection<OmneoNetworkDanteFlow> multicastTransmitFlows = new List<OmneoNetworkDanteFlow>();
                ICollection<OmneoNetworkDanteFlow> multicastReceiveFlows = new List<OmneoNetworkDanteFlow>();
                ICollection<OmneoNetworkDanteFlow> unicastTransmitFlows = new List<OmneoNetworkDanteFlow>();
                ICollection<OmneoNetworkDanteFlow> unicastReceiveFlows = new List<OmneoNetworkDanteFlow>();

                // Added, deleted and changed items are all handled the same way, by rebuilding the
                // lists from e.DirectFlows. Any other change type is logged and the owner is not
                // updated.
                if (e.ChangeType == OcaPropertyChangeType.ItemAdded ||
                    e.ChangeType == OcaPropertyChangeType.ItemDeleted ||
                    e.ChangeType == OcaPropertyChangeType.ItemChanged)
                {
                    foreach (OmneoNetworkDanteFlow vsdpFlows in e.DirectFlows.Values)
                    {
                        if (Converters.ExtentionMethods.IsMulticastIP(vsdpFlows.DestinationAddresses[0]))
                        {
                            UpdateOmneoNetworkDanteFlow(vsdpFlows, ref unicastTransmitFlows, ref unicastReceiveFlows);
                        }
                        else
                        {
                            UpdateOmneoNetworkDanteFlow(vsdpFlows, ref multicastTransmitFlows, ref multicastReceiveFlows);
                        }
                    }
                    m_owner.UpdateDirectFlows(multicastTransmitFlows, multicastReceiveFlows, unicastTransmitFlows, unicastReceiveFlows);
                }
                else
                {
                    // The lists are discarded here, and the owner keeps its previous direct flows.
                    OcfHostInterface.LogError("Invalid property change detected for device: {0}", m_owner.AudioDevice.Name);
                }
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on direct flow change for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Passes the local flows and the change type to the owner as received, without sorting
        /// them.
        /// </summary>
        private void OnLocalFlowsChangedInternal(object[] args)
        {
            OmneoLocalFlowsChangedEventArgs e = args[0] as OmneoLocalFlowsChangedEventArgs;
            if (e != null)
            {
                m_owner.UpdateLocalFlows(e.LocalFlows.Values, e.ChangeType);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument on local flow change for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Flows-changed events are only logged. The owner's state is never changed by them.
        /// </summary>
        private void OnFlowsChangedInternal(object[] args)
        {
            OcaFlowsChangedEventArgs e = args[0] as OcaFlowsChangedEventArgs;
            if (e != null)
            {
                //Don't care about the created flows, solely flows that have been manually added by the user via
                //MelriRia.
                OcfHostInterface.LogInfo("Ignoring Flows changed event from device {0}, MelriRia cannot handle automatic multicast flows", m_owner.AudioDevice.Name);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument for on flow change for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        private void OnLatencyChangedInternal(object[] args)
        {
            OcaLatencyChangedEventArgs e = args[0] as OcaLatencyChangedEventArgs;
            if (e != null)
            {
                // The owner expects microseconds, so the OcaTimeInterval is converted here before
                // the update.
                uint latencyInMicroseconds = e.Latency.OcaTimeIntervalToMicroseconds();
                m_owner.UpdateCurrentRxLatency(latencyInMicroseconds);
            }
            else
            {
                OcfHostInterface.LogError("Receive invalid argument for latency change for device: {0}", m_owner.AudioDevice.Name);
            }
        }

        /// <summary>
        /// Appends the flow to the transmit list for a Source or the receive list for a Sink. Any
        /// other SourceOrSink value is logged and the flow is dropped, so it appears in neither
        /// list.
        /// </summary>
        private void UpdateOmneoNetworkDanteFlow(OmneoNetworkDanteFlow directFlow, ref ICollection<OmneoNetworkDanteFlow> transmitFlows, ref ICollection<OmneoNetworkDanteFlow> receiveFlows)
        {
            switch (directFlow.SourceOrSink)
            {
                case OcaNetworkMediaSourceOrSink.Source:
                    transmitFlows.Add(directFlow);
                    break;
                case OcaNetworkMediaSourceOrSink.Sink:
                    receiveFlows.Add(directFlow);
                    break;
                default:
                    OcfHostInterface.LogError("Invalid SourceOrSink type found for device : {0}", m_owner.AudioDevice.Name);
                    break;
            }
        }
        #endregion
    }
}
