/*
 * Defines the event-argument types for property-change notifications on a network signal channel.
 * Each type passes the session ID, context blob, emitter object number and change type to
 * PropertyChangedEventArgs, and keeps one new property value that is exposed through a read-only
 * getter. The constructors are internal, so only this assembly can create these objects, while any
 * subscriber can read them. No constructor checks its payload for null.
 */
using System.Collections.Generic;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    using OcaBlob = Oca.Occ.DataTypes.OcaBlob;
    using OcaPropertyChangeType = Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType;
    using OcaNetworkSignalChannelID = Oca.Occ.DataTypes.Network.Media.OcaNetworkSignalChannelID;
    using OcaNetworkMediaSourceOrSink = Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink;
    using OcaNetworkSignalChannelStatus = Oca.Occ.DataTypes.Network.OcaNetworkSignalChannelStatus;

    /// <summary>
    /// Carries the object number of the network that the channel was attached to.
    /// </summary>
    public class OcaNetworkSignalChannelNetworkChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaONo m_network;

        public OcaONo Network
        {
            get { return m_network; }
        }

        /// <summary>
        /// The payload is stored after the base constructor has recorded the shared notification
        /// fields.
        /// </summary>
        internal OcaNetworkSignalChannelNetworkChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaONo network, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_network = network;
        }
    }   
    /// <summary>
    /// Carries the channel ID that the channel now advertises.
    /// </summary>
    public class OcaNetworkSignalChannelIDAdvertisedChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaNetworkSignalChannelID m_idAdvertised;

        public OcaNetworkSignalChannelID IDAdvertised
        {
            get { return m_idAdvertised; }
        }

        internal OcaNetworkSignalChannelIDAdvertisedChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaNetworkSignalChannelID idAdvertised, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_idAdvertised = idAdvertised;
        }
    }   
    /// <summary>
    /// Carries whether the channel now acts as a media source or a sink.
    /// </summary>
    public class OcaNetworkSignalChannelSourceOrSinkChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaNetworkMediaSourceOrSink m_sourceOrSink;

        public OcaNetworkMediaSourceOrSink SourceOrSink
        {
            get { return m_sourceOrSink; }
        }

        internal OcaNetworkSignalChannelSourceOrSinkChangedEventArgs(OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaNetworkMediaSourceOrSink sourceOrSink,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_sourceOrSink = sourceOrSink;
        }
    }   
    /// <summary>
    /// Carries a map from connector object number to the pin index that the channel occupies on
    /// that connector.
    /// </summary>
    public class OcaNetworkSignalChannelConnectorPinsChangedEventArgs : PropertyChangedEventArgs
    {
        private IDictionary<OcaONo, OcaStreamConnectorPinIndex> m_connectorPins;

        public IDictionary<OcaONo, OcaStreamConnectorPinIndex> ConnectorPins
        {
            get { return m_connectorPins; }
        }

        internal OcaNetworkSignalChannelConnectorPinsChangedEventArgs(OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            IDictionary<OcaONo, OcaStreamConnectorPinIndex> connectorPins,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // The dictionary reference passed in is stored as it is, so later changes made through
            // that reference show up in ConnectorPins, and a null argument comes back as null.
            m_connectorPins = connectorPins;
        }
    }   
    /// <summary>
    /// Carries the ID of the remote peer channel that this channel is now associated with.
    /// </summary>
    public class OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaNetworkSignalChannelID m_remoteChannelId;

        public OcaNetworkSignalChannelID RemoteChannelID
        {
            get { return m_remoteChannelId; }
        }

        internal OcaNetworkSignalChannelRemoteChannelIdChangedEventArgs(OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaNetworkSignalChannelID remoteChannelId,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_remoteChannelId = remoteChannelId;
        }
    }   
    /// <summary>
    /// Carries the channel's new status value.
    /// </summary>
    public class OcaNetworkSignalChannelStatusChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaNetworkSignalChannelStatus m_status;

        public OcaNetworkSignalChannelStatus Status
        {
            get { return m_status; }
        }

        internal OcaNetworkSignalChannelStatusChangedEventArgs(OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaNetworkSignalChannelStatus status,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_status = status;
        }
    }
}
