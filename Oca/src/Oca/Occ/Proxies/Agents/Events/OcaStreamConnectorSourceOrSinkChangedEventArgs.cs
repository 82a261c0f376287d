/*
 * Event data for a change in whether a stream connector acts as a network media source or sink. It
 * carries the new OcaNetworkMediaSourceOrSink value plus the session, context, emitter and change
 * type from the base class.
 */
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaStreamConnectorSourceOrSinkChangedEventArgs: PropertyChangedEventArgs
    {
        Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink m_sourceOrSink;
        public Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink SourceOrSink
        {
            get { return m_sourceOrSink; }
        }
        /// <summary>
        /// The constructor is internal, so only assembly code creates these args.
        /// </summary>
        internal OcaStreamConnectorSourceOrSinkChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink sourceOrSink, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_sourceOrSink = sourceOrSink;
        }
    }
}
