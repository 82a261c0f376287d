/*
 * Event data reporting a stream connector's pin map, from pin index to the object number bound to
 * that pin, together with the common property-change fields.
 */
using System.Collections.Generic;

using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaStreamConnectorPinsChangedEventArgs: PropertyChangedEventArgs
    {
        IDictionary<OcaStreamConnectorPinIndex, OcaONo> m_pins;
        public IDictionary<OcaStreamConnectorPinIndex, OcaONo> Pins
        {
            get { return m_pins; }
        }
        internal OcaStreamConnectorPinsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, IDictionary<OcaStreamConnectorPinIndex, OcaONo> pins, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
        base (sessionID, context, emitterONo, changeType)
        {
            // The dictionary reference is stored as passed, not copied, so later changes made to
            // that dictionary show through Pins.
            m_pins = pins;
        }
    }
}
