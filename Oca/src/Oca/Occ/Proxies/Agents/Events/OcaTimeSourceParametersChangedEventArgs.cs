/*
 * Packages a changed parameters value, held as an OcaSDPString, with the property-change details
 * the base class takes: session ID, context blob, emitter object number and change type. The
 * constructor passes those four straight to the base and stores the parameters, which the
 * read-only Parameters property then returns.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.MediaCoding;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaTimeSourceParametersChangedEventArgs : PropertyChangedEventArgs
	{
        /// <summary>
        /// Assigned once in the constructor; nothing in this class changes it afterwards.
        /// </summary>
        private OcaSDPString m_parameters;
        public OcaSDPString Parameters 
        { 
            get 
            { 
                return m_parameters; 
            } 
        }

        /// <summary>
        /// The new value sits between the emitter number and the change type in this argument list,
        /// while the base call leaves it out.
        /// </summary>
        internal OcaTimeSourceParametersChangedEventArgs( OcaSessionID sessionID,
                                                          OcaBlob      context,
                                                          OcaONo       emitterONo,          
                                                          OcaSDPString parameters,
                                                          OcaPropertyChangeType
                                                                       changeType )
                                                                     : base ( sessionID, 
                                                                              context, 
                                                                              emitterONo,
                                                                              changeType )
                                                                         { m_parameters = parameters; }
    }
}
