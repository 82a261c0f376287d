/*
 * Event data for a change of a media clock's current rate. The session, context, emitter object
 * number and change type go to the base property-change arguments, and the new rate is added, read
 * through ClockRate. The constructor is internal, so only code in the same assembly can create
 * these.
 */
using Oca.Occ.DataTypes.Sampling;
namespace Oca.Occ.Proxies.Agents.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Clocking;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.Proxies.Events;

    public class OcaMediaClock3CurrentRateChangedEventArgs : PropertyChangedEventArgs
    {
        // members
        private OcaMediaClockRate m_rate;


        // properties
        public OcaMediaClockRate ClockRate
        {
            get { return m_rate; }
        }

        internal OcaMediaClock3CurrentRateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaClockRate rate, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_rate = rate;
        }
    }
}
