using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	/// <summary>
	/// Carries the new text setting of the emitting actuator. Only this assembly creates it, and it
	/// is read-only afterwards.
	/// </summary>
	public class OcaStringChangedEventArgs : PropertyChangedEventArgs {
		private Interop.DataTypes.OcaString m_setting;
		public Interop.DataTypes.OcaString Setting { get { return m_setting; } }
		internal OcaStringChangedEventArgs (OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.OcaString setting, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_setting = setting; }
	}
}
