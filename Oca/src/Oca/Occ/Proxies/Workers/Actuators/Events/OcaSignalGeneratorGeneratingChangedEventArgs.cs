/*
 * Event data for a change to a signal generator's generating flag. It holds the new OcaBoolean;
 * the base PropertyChangedEventArgs keeps the session, context, emitter object number and change
 * type.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaSignalGeneratorGeneratingChangedEventArgs : PropertyChangedEventArgs {
		private OcaBoolean m_generating;
		public OcaBoolean Generating { get { return m_generating; } }
		/// <summary>
		/// Internal, so only this assembly creates instances, for example
		/// OcaSignalGeneratorEventHandler.OnGeneratingChanged.
		/// </summary>
		internal OcaSignalGeneratorGeneratingChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean generating, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_generating = generating; }
	}
}
