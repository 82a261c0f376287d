/*
 * Event data for a change to a string setting. It holds the new OcaString, while
 * PropertyChangedEventArgs keeps the session, context, emitter object number and change type
 * common to all property events.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaStringChangedEventArgs : PropertyChangedEventArgs {
		private Oca.Occ.DataTypes.OcaString m_setting;
		public Oca.Occ.DataTypes.OcaString Setting { get { return m_setting; } }
		/// <summary>
		/// Internal, so only this assembly can create instances.
		/// </summary>
		internal OcaStringChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.OcaString setting, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_setting = setting; }
	}
}
