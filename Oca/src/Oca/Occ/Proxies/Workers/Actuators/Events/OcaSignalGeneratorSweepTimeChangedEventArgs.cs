/*
 * Event data for a change to a signal generator's sweep time. It holds the new OcaTimeInterval,
 * with the common change fields kept in the base PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaSignalGeneratorSweepTimeChangedEventArgs : PropertyChangedEventArgs {
		private OcaTimeInterval m_sweepTime;
		public OcaTimeInterval SweepTime { get { return m_sweepTime; } }
		/// <summary>
		/// Internal constructor; OnSweepTimeChanged supplies the time after wrapping the native
		/// float.
		/// </summary>
		internal OcaSignalGeneratorSweepTimeChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaTimeInterval sweepTime, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_sweepTime = sweepTime; }
	}
}
