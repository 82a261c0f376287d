/*
 * Event data for a change to a signal generator's sweep-repeat flag. It stores the new OcaBoolean;
 * the session, context, emitter and change type are kept by PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaSignalGeneratorSweepRepeatChangedEventArgs : PropertyChangedEventArgs {
		private OcaBoolean m_sweepRepeat;
		public OcaBoolean SweepRepeat { get { return m_sweepRepeat; } }
		/// <summary>
		/// Internal constructor; OnSweepRepeatChanged builds it after converting the native flag.
		/// </summary>
		internal OcaSignalGeneratorSweepRepeatChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean sweepRepeat, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_sweepRepeat = sweepRepeat; }
	}
}
