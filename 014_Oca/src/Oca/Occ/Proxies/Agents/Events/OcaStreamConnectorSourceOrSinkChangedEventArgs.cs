using Oca.Occ.Proxies.Events;
using Interop.DataTypes;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Collections;
using Interop.DataTypes.Network.Media;
using Interop.DataTypes.Device;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Notification data for a change of the connector's source or sink role. The role value is
    /// stored unchanged and exposed read-only.
    /// </summary>
    public class OcaStreamConnectorSourceOrSinkChangedEventArgs: PropertyChangedEventArgs
    {
        Interop.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink m_sourceOrSink;
        public Interop.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink SourceOrSink
        {
            get { return m_sourceOrSink; }
        }
        /// <summary>
        /// Internal constructor. The role is stored as given, and session, context, emitter and
        /// change type go to the base.
        /// </summary>
        internal OcaStreamConnectorSourceOrSinkChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink sourceOrSink, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_sourceOrSink = sourceOrSink;
        }
    }
}
