/*
 * Holds a time source's new reference ID, an OcaString, together with the session, context,
 * emitter and change-type details that go to PropertyChangedEventArgs. Construction hands those
 * details to the base class and records the reference ID, which is exposed read-only through
 * ReferenceID.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaTimeSourceReferenceIDChangedEventArgs : PropertyChangedEventArgs
	{
        /// <summary>
        /// Set only by the constructor; the class offers no other way to replace it.
        /// </summary>
        private OcaString m_referenceID;
        public OcaString ReferenceID 
        { 
            get 
            { 
                return m_referenceID; 
            } 
        }

        /// <summary>
        /// Follows the same shape as the other time-source change arguments: the new value comes
        /// fourth, between the emitter number and the change type.
        /// </summary>
        internal OcaTimeSourceReferenceIDChangedEventArgs(OcaSessionID sessionID,
                                                          OcaBlob      context,
                                                          OcaONo       emitterONo,          
                                                          OcaString    referenceID,
                                                          OcaPropertyChangeType
                                                                       changeType )
                                                                     : base ( sessionID, 
                                                                              context, 
                                                                              emitterONo,
                                                                              changeType )
										                                                 { m_referenceID = referenceID; }

    }
}
