using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	/// <summary>
	/// Carries the new waveform of the emitting generator. The constructor is internal, so only
	/// this assembly creates it, and the value cannot change afterwards.
	/// </summary>
	public class OcaSignalGeneratorWaveformChangedEventArgs : PropertyChangedEventArgs {
		private Interop.DataTypes.Worker.OcaWaveformType m_waveform;
		public Interop.DataTypes.Worker.OcaWaveformType Waveform { get { return m_waveform; } }
		internal OcaSignalGeneratorWaveformChangedEventArgs (OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.Worker.OcaWaveformType waveform, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_waveform = waveform; }
	}
}
