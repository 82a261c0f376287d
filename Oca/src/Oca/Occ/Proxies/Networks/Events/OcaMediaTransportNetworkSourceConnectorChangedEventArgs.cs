/*
 * Carries the payload of an event about a change to one media source connector. It pairs the
 * connector with the kind of change and the specific connector element that changed, while
 * OcaEventArgs keeps the session, context and emitter object number.
 */
using Oca.Occ.DataTypes;

using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaConnector;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Networks.Events
{
    public class OcaMediaTransportNetworkSourceConnectorChangedEventArgs : OcaEventArgs
    {
        private OcaMediaSourceConnector m_sourceConnector;
        public OcaMediaSourceConnector SourceConnector
        {
            get
            {
                return m_sourceConnector;
            }
        }

        /// <summary>
        /// The change type is held locally because the base is OcaEventArgs, which does not store
        /// it.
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
        /// The constructor is internal, so only code in this assembly creates these args. The
        /// connector, change type and changed element are stored unchanged and exposed through
        /// getters only.
        /// </summary>
        internal OcaMediaTransportNetworkSourceConnectorChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaSourceConnector sourceConnector, OcaPropertyChangeType changeType, OcaMediaConnectorElement changedElement) : base(sessionID, context, emitterONo)
        {
            m_sourceConnector = sourceConnector;
            m_changeType = changeType;
            m_changedElement = changedElement;
        }
    }
}
