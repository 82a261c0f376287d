/*
 * Event data for a change to a signal generator's waveform. It carries the managed
 * OcaWaveformType, and the shared session, context, emitter and change-type fields live in
 * PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public class OcaSignalGeneratorWaveformChangedEventArgs : PropertyChangedEventArgs {
		private Oca.Occ.DataTypes.Worker.OcaWaveformType m_waveform;
		public Oca.Occ.DataTypes.Worker.OcaWaveformType Waveform { get { return m_waveform; } }
		/// <summary>
		/// Internal constructor; OnWaveformChanged passes the native enum cast by its numeric
		/// value.
		/// </summary>
		internal OcaSignalGeneratorWaveformChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaWaveformType waveform, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_waveform = waveform; }
	}
}
