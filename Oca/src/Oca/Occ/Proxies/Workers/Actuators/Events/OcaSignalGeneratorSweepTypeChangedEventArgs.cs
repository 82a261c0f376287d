/*
 * Event data for a change to a signal generator's sweep type. It carries the managed OcaSweepType
 * value, and the shared session, context, emitter and change-type fields live in
 * PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaSignalGeneratorSweepTypeChangedEventArgs : PropertyChangedEventArgs {
		private Oca.Occ.DataTypes.Worker.OcaSweepType m_sweepType;
		public Oca.Occ.DataTypes.Worker.OcaSweepType SweepType { get { return m_sweepType; } }
		/// <summary>
		/// Internal constructor; OnSweepTypeChanged passes the native enum cast by its numeric
		/// value.
		/// </summary>
		internal OcaSignalGeneratorSweepTypeChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaSweepType sweepType, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_sweepType = sweepType; }
	}
}
