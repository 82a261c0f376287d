/*
 * Event data for a parametric filter parameter change. It holds the new OcaFloat32 value next to
 * the session, context, emitter and change type stored by the base class.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaFilterParametricParameterChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the internal constructor, so code outside this assembly cannot create
        /// these args.
        /// </summary>
        private Oca.Occ.DataTypes.OcaFloat32 m_parameter;
        
		public Oca.Occ.DataTypes.OcaFloat32 Parameter
		{
			get
			{
				return m_parameter;
			}
		}
		
		internal OcaFilterParametricParameterChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaFloat32 parameter, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : 
				base(sessionID, context, emitterONo, changeType)
		{
			m_parameter = parameter;
		}
    }
}
#pragma warning restore 108
#pragma warning restore 114
