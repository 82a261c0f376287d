/*
 * Describes a change to a time source's reference type by adding an OcaTimeReferenceType value to
 * the common property-change arguments. The constructor forwards session ID, context, emitter
 * object number and change type to PropertyChangedEventArgs, then saves the reference type for the
 * ReferenceType getter.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Because it derives from PropertyChangedEventArgs, it can be handled wherever that base
    /// argument type is expected.
    /// </summary>
    public class OcaTimeSourceReferenceTypeChangedEventArgs : PropertyChangedEventArgs
	{
        /// <summary>
        /// Written once at construction and read back unchanged by ReferenceType.
        /// </summary>
        private OcaTimeReferenceType m_referenceType;
        public OcaTimeReferenceType ReferenceType 
        { 
            get 
            { 
                return m_referenceType; 
            } 
        }

        internal OcaTimeSourceReferenceTypeChangedEventArgs(OcaSessionID   sessionID,
                                                            OcaBlob        context,
                                                            OcaONo         emitterONo,         
                                                            OcaTimeReferenceType
                                                                           referenceType,
                                                            OcaPropertyChangeType
                                                                           changeType )
                                                                         : base ( sessionID, 
                                                                                  context, 
                                                                                  emitterONo,
                                                                                  changeType )
										                                                 { m_referenceType = referenceType; }
    }
}
