/*
 * Event data for a change to a stream connector's advertised ID. It carries the new
 * OcaStreamConnectorID alongside the session, context, emitter and change type kept by
 * PropertyChangedEventArgs.
 */
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaStreamConnectorIDAdvertisedChangedEventArgs: PropertyChangedEventArgs
    {
        OcaStreamConnectorID m_idAdvertised;
        public OcaStreamConnectorID IDAdvertised
        {
            get { return m_idAdvertised; }
        }
        /// <summary>
        /// The constructor is internal, so only this assembly creates these args; the ID is stored
        /// as given.
        /// </summary>
        internal OcaStreamConnectorIDAdvertisedChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaStreamConnectorID idAdvertised, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_idAdvertised = idAdvertised;
        }
    }
}
