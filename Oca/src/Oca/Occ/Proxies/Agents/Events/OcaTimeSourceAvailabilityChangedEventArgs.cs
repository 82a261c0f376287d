/*
 * Carries a time source's new availability value together with the standard property-change
 * details, so a handler gets both in one object. The constructor forwards session ID, context
 * blob, emitter object number and change type to the base class and keeps only the availability
 * here.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Adds only the availability value on top of the base arguments.
    /// </summary>
    public class OcaTimeSourceAvailabilityChangedEventArgs : PropertyChangedEventArgs
	{
        private OcaTimeSourceAvailability m_availability;
        /// <summary>
        /// Read-only: returns the value given at construction.
        /// </summary>
        public OcaTimeSourceAvailability Availability 
        { 
            get 
            { 
                return m_availability; 
            } 
        }

        /// <summary>
        /// Because the constructor is internal, these objects are built within the library's own
        /// assembly rather than by subscribers.
        /// </summary>
        internal OcaTimeSourceAvailabilityChangedEventArgs( OcaSessionID   sessionID,
                                                            OcaBlob        context,
                                                            OcaONo         emitterONo,         
                                                            OcaTimeSourceAvailability
                                                                           availability,
                                                            OcaPropertyChangeType
                                                                           changeType )
                                                                         : base ( sessionID, 
                                                                                  context, 
                                                                                  emitterONo, 
                                                                                  changeType )
        {
            m_availability = availability;
        }
    }
}
