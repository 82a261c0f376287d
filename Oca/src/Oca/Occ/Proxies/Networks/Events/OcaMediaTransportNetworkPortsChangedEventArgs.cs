/*
 * Carries the payload of a property-changed event for a network's port list. The session, context,
 * emitter and change type go to PropertyChangedEventArgs, and the class keeps only the ports.
 */
using System.Collections.ObjectModel;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaConnector;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Networks.Events
{
    public class OcaMediaTransportNetworkPortsChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// The collection reference is stored exactly as passed, with no null check. If the caller
        /// passes null, Ports returns null.
        /// </summary>
        private ReadOnlyCollection<OcaPort> m_ports;
        public ReadOnlyCollection<OcaPort> Ports
        {
            get
            {
                return m_ports;
            }
        }

        internal OcaMediaTransportNetworkPortsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaPort> ports, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_ports = ports;
        }
    }
}
