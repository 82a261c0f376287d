/*
 * Carries the payload of an event reporting a media connector's new status. It adds that status to
 * the session, context and emitter object number kept by the OcaEventArgs base.
 */
using Oca.Occ.DataTypes;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaConnector;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Networks.Events
{
    public class OcaMediaTransportNetworkConnectorStatusChangedEventArgs : OcaEventArgs
    {
        private OcaMediaConnectorStatus m_connectorStatus;
        public OcaMediaConnectorStatus ConnectorStatus
        {
            get
            {
                return m_connectorStatus;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly builds these args. The status is stored as given
        /// and can only be read afterwards.
        /// </summary>
        internal OcaMediaTransportNetworkConnectorStatusChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaConnectorStatus connectorStatus) : base(sessionID, context, emitterONo)
        {
            m_connectorStatus = connectorStatus;
        }
    }
}
