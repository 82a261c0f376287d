using System;
using System.Linq;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.Proxies.Workers.Networking.Events;

namespace Oca.Occ.Proxies.Workers.Networking
{
    using OcaStatus = Oca.Occ.DataTypes.Framework.OcaStatus;

    /// <summary>
    /// Each call passes the session ID and the target object number, as plain integers, to a native
    /// Module1 function. The native status comes back cast to the managed OcaStatus.
    /// </summary>
    public class OcaNetworkSignalChannelProxy : OcaWorkerProxy
    {
        public OcaNetworkSignalChannelProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }
        /// <summary>
        /// This property contains the <see cref="OcaNetwork"/> to which this <see cref="OcaNetworkSignalChannelProxy"/> is attached.
        /// </summary>
        public OcaStatus SetNetwork(OcaONo network)
        {
            // TargetONo is read once into a local so that the same value is the one passed to the
            // native call.
            OcaONo targetONo = this.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelSetNetwork((ushort)this.SessionID, (uint)targetONo, (uint)network);
            return (OcaStatus)status;
        }
        /// <summary>
        /// An End call names the pending operation only by session and handle. No target object
        /// number is passed, so the handle alone must identify the request.
        /// </summary>
        public OcaStatus EndSetNetwork(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelEndSetNetwork((ushort)this.SessionID, (uint)handle);
            return (OcaStatus)status;
        }

        /// <summary>
        /// This property advertises the network ID.
        /// </summary>
        unsafe public OcaStatus SetIDAdvertised(OcaNetworkSignalChannelID idAdvertised)
        {
            // Casting to object forces a plain reference check that skips any overloaded == on the
            // ID type. A null ID is rejected here, before anything reaches native code.
            if (((object)idAdvertised) == null)
            {
                throw new ArgumentNullException("idAdvertised");
            }
            OcaONo targetONo = this.TargetONo;
            // The ID is passed as the managed object, not cast to an integer the way the other
            // arguments are.
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelSetIDAdvertised((ushort)this.SessionID, (uint)targetONo, idAdvertised);
            return (OcaStatus)status;
        }
        public OcaStatus EndSetIDAdvertised(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelEndSetIDAdvertised((ushort)this.SessionID, (uint)handle);
            return (OcaStatus)status;
        }

        /// <summary>
        /// This gets invoked to add this <see cref="OcaNetworkSignalChannelProxy"/> to the connector <see cref="OcaRoot"/>.
        /// </summary>
        /// <param name="connector">connector indicates the OCA object number of the connector block</param>
        /// <param name="index">index indicates the pin number with the connector</param>
        public OcaStatus AddToConnector(OcaONo connector, OcaStreamConnectorPinIndex index)
        {
            OcaONo targetONo = this.TargetONo;
            // The pin index is narrowed to ushort and the connector to uint, so values must fit
            // those native widths.
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelAddToConnector((ushort)this.SessionID, (uint)targetONo, (uint)connector, (ushort)index);
            return (OcaStatus)status;
        }
        public OcaStatus EndAddToConnector(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelEndAddToConnector((ushort)this.SessionID, (uint)handle);
            return (OcaStatus)status;
        }

        /// <summary>
        /// This gets invoked to remove this <see cref="OcaNetworkSignalChannelProxy"/> from the connector <see cref="OcaRoot"/> specified.
        /// </summary>
        /// <param name="connector">identifies the OCA object number of the connector</param>
        public OcaStatus RemoveFromConnector(OcaONo connector)
        {
            OcaONo targetONo = this.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelRemoveFromConnector((ushort)this.SessionID, (uint)targetONo, (uint)connector);
            return (OcaStatus)status;
        }
        public OcaStatus EndRemoveFromConnector(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelEndRemoveFromConnector((ushort)this.SessionID, (uint)handle);
            return (OcaStatus)status;
        }

        /// <summary>
        /// This property specifies the unique identifier of the remote peer media channel
        /// with which this <see cref="OcaNetworkSignalChannelProxy"/> will be associated.
        /// </summary>
        unsafe public OcaStatus SetRemoteChannelID(OcaNetworkSignalChannelID remoteChannelId)
        {
            // As with SetIDAdvertised, a null ID throws before the native call.
            if (((object)remoteChannelId) == null)
            {
                throw new ArgumentNullException("remoteChannelId");
            }
            OcaONo targetONo = this.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelSetRemoteChannelID((ushort)this.SessionID, (uint)targetONo, remoteChannelId);
            return (OcaStatus)status;
        }
        public OcaStatus EndSetRemoteChannelID(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.NetworkSignalChannelEndSetRemoteChannelID((ushort)this.SessionID, (uint)handle);
            return (OcaStatus)status;
        }
    }
}
