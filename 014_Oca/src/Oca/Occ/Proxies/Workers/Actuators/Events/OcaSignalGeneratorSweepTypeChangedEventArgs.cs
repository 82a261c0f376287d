using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	/// <summary>
	/// Carries the new sweep type reported by the emitter. Only this assembly creates instances,
	/// and they are read-only once built.
	/// </summary>
	public class OcaSignalGeneratorSweepTypeChangedEventArgs : PropertyChangedEventArgs {
		private Interop.DataTypes.Worker.OcaSweepType m_sweepType;
		public Interop.DataTypes.Worker.OcaSweepType SweepType { get { return m_sweepType; } }
		internal OcaSignalGeneratorSweepTypeChangedEventArgs (OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.Worker.OcaSweepType sweepType, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_sweepType = sweepType; }
	}
}
