/*
 * Reports a changed time protocol for a time source by adding an OcaTimeProtocol value to the base
 * property-change data. The base-class arguments go through unchanged, and the protocol is kept in
 * a private field that is read through the getter-only Protocol property.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaTimeSourceProtocolChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// With no setter, the protocol stays as it was given at construction.
        /// </summary>
        private OcaTimeProtocol m_protocol;
        public OcaTimeProtocol Protocol 
        { 
            get 
            { 
                return m_protocol; 
            } 
        }

        /// <summary>
        /// The constructor checks nothing, so whatever protocol value arrives is what Protocol
        /// reports.
        /// </summary>
        internal OcaTimeSourceProtocolChangedEventArgs( OcaSessionID    sessionID,
                                                        OcaBlob         context,
                                                        OcaONo          emitterONo,         
                                                        OcaTimeProtocol protocol,
                                                        OcaPropertyChangeType
                                                                        changeType )
                                                                      : base ( sessionID,
                                                                               context,
                                                                               emitterONo,
                                                                               changeType )
										                                                 { m_protocol = protocol; }
    }
}
