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
    /// Notification data for a change of the advertised connector ID. The ID is stored as passed
    /// and exposed read-only.
    /// </summary>
    public class OcaStreamConnectorIDAdvertisedChangedEventArgs: PropertyChangedEventArgs
    {
        OcaStreamConnectorID m_idAdvertised;
        public OcaStreamConnectorID IDAdvertised
        {
            get { return m_idAdvertised; }
        }
        /// <summary>
        /// Internal, so only this assembly creates these arguments. The remaining values go to the
        /// shared property-change base.
        /// </summary>
        internal OcaStreamConnectorIDAdvertisedChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, OcaStreamConnectorID idAdvertised, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_idAdvertised = idAdvertised;
        }
    }
}
