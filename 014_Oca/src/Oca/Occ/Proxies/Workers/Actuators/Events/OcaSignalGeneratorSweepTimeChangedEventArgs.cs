using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	/// <summary>
	/// Carries the new sweep time as an OcaTimeInterval, which the event handler converts from a
	/// native float. Read-only after construction.
	/// </summary>
	public class OcaSignalGeneratorSweepTimeChangedEventArgs : PropertyChangedEventArgs {
		private OcaTimeInterval m_sweepTime;
		public OcaTimeInterval SweepTime { get { return m_sweepTime; } }
		internal OcaSignalGeneratorSweepTimeChangedEventArgs (OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, OcaTimeInterval sweepTime, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_sweepTime = sweepTime; }
	}
}
