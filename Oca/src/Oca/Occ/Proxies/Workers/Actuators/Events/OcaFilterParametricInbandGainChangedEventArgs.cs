/*
 * Carries the new gain of a parametric filter InbandGain property change, next to the session,
 * context, emitter and change type that the base class keeps.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaFilterParametricInbandGainChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// Set once by the internal constructor and exposed read-only through Gain.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaDB m_gain;
        
		public Oca.Occ.DataTypes.Worker.OcaDB Gain
		{
			get
			{
				return m_gain;
			}
		}
		
		internal OcaFilterParametricInbandGainChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaDB gain, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : 
				base(sessionID, context, emitterONo, changeType)
		{
			m_gain = gain;
		}
    }
}
#pragma warning restore 108
#pragma warning restore 114
