/*
 * Carries the payload of an event about a change to one media sink connector. It holds the
 * connector, the kind of change and which connector element changed, on top of the session,
 * context and emitter held by OcaEventArgs.
 */
using Oca.Occ.DataTypes;

using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaConnector;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Networks.Events
{
    public class OcaMediaTransportNetworkSinkConnectorChangedEventArgs : OcaEventArgs
    {
        private OcaMediaSinkConnector m_sinkConnector;
        public OcaMediaSinkConnector SinkConnector
        {
            get
            {
                return m_sinkConnector;
            }
        }

        /// <summary>
        /// This class derives from OcaEventArgs, not PropertyChangedEventArgs, so the change type
        /// is kept in its own field here rather than in the base class.
        /// </summary>
        private OcaPropertyChangeType m_changeType;
        public OcaPropertyChangeType ChangeType
        {
            get
            {
                return m_changeType;
            }
        }

        private OcaMediaConnectorElement m_changedElement;
        public OcaMediaConnectorElement ChangedElement
        {
            get
            {
                return m_changedElement;
            }
        }

        /// <summary>
        /// All three values are stored as passed and are read-only afterwards. Because the
        /// constructor is internal, only this assembly can create the event args.
        /// </summary>
        internal OcaMediaTransportNetworkSinkConnectorChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaSinkConnector sinkConnector, OcaPropertyChangeType changeType, OcaMediaConnectorElement changedElement) : base(sessionID, context, emitterONo)
        {
            m_sinkConnector = sinkConnector;
            m_changeType = changeType;
            m_changedElement = changedElement;
        }
    }
}
