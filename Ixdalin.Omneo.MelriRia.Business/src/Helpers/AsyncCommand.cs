/*
 * Runs a device command asynchronously and reports when it finishes, using the proxy that
 * DeviceManager returns for the command's device. The constructor subscribes to that proxy's
 * CommandResponseReceived event. Each response whose handle equals Handle is passed to the
 * subclass's EndExecute, which can then raise CommandCompleted through OnCommandCompleted. Dispose
 * clears the handle and removes the subscription. The static CreateCommand factory turns a
 * CommandsEnum value and an untyped argument array into a concrete subclass, or returns null when
 * the arguments do not fit.
 */
using System;
using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Subclasses supply BeginExecute to start the work and EndExecute to handle the matched
    /// response; this class only routes responses and raises completion.
    /// </summary>
    public abstract class AsyncCommand : IDisposable
    {
        #region Fields (9) 

        CommandsEnum m_commandType = CommandsEnum.Unknown;
        Guid m_deviceReferenceId;
        string m_ipAddress;
        ushort m_port;
        uint m_latency;
        /// <summary>
        /// Starts at 0 and goes back to 0 on dispose; a response reaches EndExecute only when its
        /// handle equals this value.
        /// </summary>
        OcaUint32 m_handle = 0;
        DeviceProxy m_deviceProxy;
        ushort m_flowId;    // used by create flow commands
        /// <summary>
        /// Stores the caller's retry count, which can be read and changed through Retries; nothing
        /// in this class decrements it.
        /// </summary>
        int m_retryCounter; 

        #endregion Fields 

        #region Events (1) 

        /// <summary>
        /// Raised only through OnCommandCompleted, so subclasses decide when and with which success
        /// flag it fires.
        /// </summary>
        public event EventHandler<CommandCompletedEventArgs> CommandCompleted; 

        #endregion Events 

        #region Methods (8) 

        // Abstract methods (2) 

        public abstract bool BeginExecute();
        /// <summary>
        /// Called from OnDeviceResponseReceived, which ignores the returned bool.
        /// </summary>
        protected abstract bool EndExecute();


        // Constructors (2) 

        protected AsyncCommand(
            CommandsEnum cType,
            Guid deviceReferenceId,
            string ipAddress, ushort port,
            ushort flowId, int retries)
        {
            m_commandType = cType;
            // Rebuilding the Guid from its bytes yields a value equal to the argument.
            m_deviceReferenceId = new Guid(deviceReferenceId.ToByteArray());
            m_ipAddress = ipAddress;
            m_port = port;
            m_latency = 0;
            m_retryCounter = retries;
            // When the lookup yields null, no response subscription is made and DeviceProxy
            // returns null, so EndExecute can never be triggered by a response.
            m_deviceProxy = DeviceManager.Instance.FindDeviceProxyById(deviceReferenceId);
            if (m_deviceProxy != null)
            {
                // From here the proxy holds a reference to this command through the handler until
                // Dispose removes it.
                m_deviceProxy.CommandResponseReceived += OnDeviceResponseReceived;
            }
            m_flowId = flowId;
        }


        /// <summary>
        /// Same as the other constructor, except that latency comes from the caller instead of
        /// being 0.
        /// </summary>
        protected AsyncCommand(
            CommandsEnum cType,
            Guid deviceReferenceId,
            string ipAddress, ushort port, uint latency,
            ushort flowId, int retries)
        {
            m_commandType = cType;
            m_deviceReferenceId = new Guid(deviceReferenceId.ToByteArray());
            m_ipAddress = ipAddress;
            m_port = port;
            m_latency = latency;
            m_retryCounter = retries;
            m_deviceProxy = DeviceManager.Instance.FindDeviceProxyById(deviceReferenceId);
            if (m_deviceProxy != null)
            {
                m_deviceProxy.CommandResponseReceived += OnDeviceResponseReceived;
            }
            m_flowId = flowId;
        }


        /// <summary>
        /// With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the handle first stops any later response from matching this command.
                m_handle = 0;
                if (m_deviceProxy != null) m_deviceProxy.CommandResponseReceived -= OnDeviceResponseReceived;
            }
        }


        // Public methods (1) 

        /// <summary>
        /// Performs the dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This class declares no finalizer, so the call only matters for subclasses that add
            // one.
            GC.SuppressFinalize(this);
        }


        // Private methods (1) 

        /// <summary>
        /// Handler for received device responses
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>        
        private void OnDeviceResponseReceived(object sender, ResponseReceivedEventArgs e)
        {
            // The proxy raises this event for every response it receives, so the handle comparison
            // picks out the one meant for this command.
            if (e.Handle == m_handle)
            {
                EndExecute();
            }
        }


        // Protected methods (1) 

        /// <summary>
        /// Perfoms the command completed
        /// </summary>
        /// <param name="bSuccess">Completion success state</param>
        protected void OnCommandCompleted(bool bSuccess)
        {
            // With no subscribers the completion result is silently dropped.
            if (CommandCompleted != null)
            {
                CommandCompleted(this, new CommandCompletedEventArgs(bSuccess));
            }
        }


        #endregion Methods 

        #region Properties (9) 

        public CommandsEnum CommandType
        {
            get { return m_commandType; }
        }

        public DeviceProxy DeviceProxy
        {
            get { return m_deviceProxy; }
        }

        /// <summary>
        /// The property name is spelled as it stands, so callers must use this spelling.
        /// </summary>
        public Guid DeviceRefenceId
        {
            get { return m_deviceReferenceId; }
        }

        public string IpAddress
        {
            get { return m_ipAddress; }
        }

        public ushort Port
        {
            get { return m_port; }
        }

        public uint Latency
        {
            get { return m_latency; }
        }

        /// <summary>
        /// Gets or sets the flow id used for create flow commands
        /// </summary>
        public ushort FlowId
        {
            get { return m_flowId; }
            set { m_flowId = value; }
        }

        /// <summary>
        /// Gets or sets the handle of this command
        /// </summary>
        public OcaUint32 Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }

        /// <summary>
        /// Gets or sets the retries counter
        /// </summary>
        public int Retries
        {
            get { return m_retryCounter; }
            set { m_retryCounter = value; }
        }

        #endregion Properties 

        #region Static Factory Methods (1) 

        /// <summary>
        /// Chooses the subclass from commandType and validates arguments by count and type. For
        /// example, CreateSinkFlow with {rxChannel, (uint)200, (ushort)5} gives an
        /// AsyncCreateSinkFlow with latency 200 and FlowId 5.
        /// </summary>
        public static AsyncCommand CreateCommand(
            CommandsEnum commandType, 
            Guid deviceReferenceId,
            string flowIpAddress, ushort flowPort,
            params object[] arguments)
        {
            AsyncCommand retCommand = null;
            switch (commandType)
            {
                case CommandsEnum.CreateSinkFlow:
                    // create network sink flow
                    if (arguments != null &&
                        3 == arguments.Length)
                    {
                        RxChannelsModel rxChannel = arguments[0] as RxChannelsModel;
                        if (rxChannel != null)
                        {
                            // This is an unboxing cast, so the boxed value must be exactly a uint;
                            // a boxed int such as 200 throws InvalidCastException rather than
                            // producing null.
                            uint latency = (uint)arguments[1];
                            retCommand = new AsyncCreateSinkFlow(
                                deviceReferenceId, flowIpAddress, flowPort, rxChannel, latency);
                            // The flow id is set after construction because the
                            // AsyncCreateSinkFlow constructor does not take it.
                            retCommand.FlowId = (ushort)arguments[2];
                        }
                    }
                    break;

                // Same layout as CreateSinkFlow, but arguments[0] must be a TxChannelsModel.
                case CommandsEnum.CreateSourceFlow:
                    // create network source flow
                    if (arguments != null &&
                        3 == arguments.Length)
                    {
                        TxChannelsModel txChannel = arguments[0] as TxChannelsModel;
                        if (txChannel != null)
                        {
                            uint latency = (uint)arguments[1];
                            retCommand = new AsyncCreateSourceFlow(
                                deviceReferenceId, flowIpAddress, flowPort, txChannel, latency);
                            retCommand.FlowId = (ushort)arguments[2];
                        }
                    }
                    break;

                // Expects the network flow id as a boxed ushort at arguments[0] and the channel at
                // arguments[1]; a wrong channel type returns null, but a wrong id type throws.
                case CommandsEnum.ModifySinkFlow:
                    if (arguments != null &&
                        2 == arguments.Length)
                    {
                        ushort nwConSinkNetworkFlowID = (ushort)arguments[0];
                        RxChannelsModel rxChannel = arguments[1] as RxChannelsModel;
                        if (rxChannel != null)
                        {
                            retCommand = new AsyncModifySinkFlow(
                                deviceReferenceId, flowIpAddress, flowPort, nwConSinkNetworkFlowID,
                                rxChannel);
                        }
                    }
                    break;

                // Same layout as ModifySinkFlow, but with a TxChannelsModel in second place.
                case CommandsEnum.ModifySourceFlow:
                    if (arguments != null &&
                        2 == arguments.Length)
                    {
                        ushort nwConSourceNetworkFlowID = (ushort)arguments[0];
                        TxChannelsModel txChannel = arguments[1] as TxChannelsModel;
                        if (txChannel != null)
                        {
                            retCommand = new AsyncModifySourceFlow(
                                deviceReferenceId, flowIpAddress, flowPort, nwConSourceNetworkFlowID,
                                txChannel);
                        }
                    }
                    break;

                // Needs exactly one boxed ushort flow id and no channel model.
                case CommandsEnum.DeleteRxFlow:
                    if (arguments != null &&
                        1 == arguments.Length)
                    {
                        ushort networkFlowID = (ushort)arguments[0];
                        retCommand = new AsyncDeleteRxFlow(
                            deviceReferenceId, flowIpAddress, flowPort, networkFlowID);
                    }
                    break;

                // Same single-argument layout as DeleteRxFlow.
                case CommandsEnum.DeleteTxFlow:
                    if (arguments != null &&
                        1 == arguments.Length)
                    {
                        ushort networkFlowID = (ushort)arguments[0];
                        retCommand = new AsyncDeleteTxFlow(
                            deviceReferenceId, flowIpAddress, flowPort, networkFlowID);
                    }
                    break;

                // The only create case whose constructor receives no flowPort and no latency, and
                // both channels must be present.
                case CommandsEnum.CreateLocalFlow:
                    // create local flow
                    if (arguments != null &&
                        2 == arguments.Length)
                    {
                        RxChannelsModel rxChannel = arguments[0] as RxChannelsModel;
                        TxChannelsModel txChannel = arguments[1] as TxChannelsModel;
                        if (rxChannel != null && txChannel != null)
                        {
                            retCommand = new AsyncCreateLocalFlow(
                                deviceReferenceId, flowIpAddress, rxChannel, txChannel);
                        }
                    }
                    break;

                // Expects a ushort flow id, an OcaONo and a ushort of session flags, in that
                // order, and each is unboxed strictly.
                case CommandsEnum.DeleteLocalFlow:
                    if (arguments != null &&
                        3 == arguments.Length)
                    {
                        ushort networkFlowID = (ushort)arguments[0];
                        OcaONo localListValue = (OcaONo)arguments[1];
                        ushort sessionFlags = (ushort)arguments[2];
                        retCommand = new AsyncDeleteLocalFlow(
                            deviceReferenceId, flowIpAddress, flowPort, networkFlowID, localListValue, sessionFlags);
                    }
                    break;

                // Unlike the other cases, the result of the as-cast is passed on without a null
                // check, so a non-RxChannelsModel argument still produces a command with a null
                // channel.
                case CommandsEnum.DeleteLabelBased:
                    if (arguments != null &&
                        1 == arguments.Length)
                    {
                        RxChannelsModel rxChannel = arguments[0] as RxChannelsModel;
                        retCommand = new AsyncDeleteLabelBased(
                            deviceReferenceId, flowIpAddress, rxChannel);
                    }
                    break;

                case CommandsEnum.Unknown:
                default:
                    break;
            }
            // Null whenever the type is Unknown or unhandled, the array is null, the argument
            // count differs from what the case expects, or a required channel cast fails.
            return retCommand;
        }


        #endregion Static Factory Methods 

    }
}
