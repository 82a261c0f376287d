/*
 * Event data listing a stream connector's streams after a change, along with the common
 * property-change fields.
 */
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    using System.Collections.ObjectModel;
    public class OcaStreamConnectorStreamsChangedEventArgs: PropertyChangedEventArgs
    {
        ReadOnlyCollection<OcaStream> m_streams;
        public ReadOnlyCollection<OcaStream> Streams
        {
            get { return m_streams; }
        }
        /// <summary>
        /// The ReadOnlyCollection is kept by reference. It blocks edits through Streams, but still
        /// reflects later changes to the list it wraps.
        /// </summary>
        internal OcaStreamConnectorStreamsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaStream> streams, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            m_streams = streams;
        }
    }
}
