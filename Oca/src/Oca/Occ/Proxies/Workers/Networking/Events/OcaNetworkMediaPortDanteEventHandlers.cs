/*
 * Defines event-argument classes that each carry one changed property value of a Dante network
 * media port, alongside the session, context blob, emitter object number and change type that the
 * PropertyChangedEventArgs base receives. Each class keeps the value from its internal constructor
 * in a private field and exposes it through a get-only property, and only code in this assembly
 * can construct one. No value is checked, so a null collection passed in is handed back as null.
 */
using System.Collections.ObjectModel;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using DataTypesNetworkMedia = Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.Proxies.Workers.Networking.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	#region Callbacks

	#region PropertyChanged

	public class OcaNetworkMediaPortDanteEncodingsChangedEventArgs :
		PropertyChangedEventArgs
	{
		private ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> m_encodings;

		/// <summary>
		/// Returns the same collection reference the constructor received; it is not rebuilt on
		/// each read.
		/// </summary>
		public ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> Encodings {
			get {
				return m_encodings;
			}
		}

		#region Constructors

		/// <summary>
		/// The first four parameters go straight to the base constructor. The encodings reference
		/// is stored as given, so these args share the ReadOnlyCollection object the caller built.
		/// </summary>
		internal OcaNetworkMediaPortDanteEncodingsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaEncoding> encodings, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_encodings = encodings;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteLabelsChangedEventArgs :
		PropertyChangedEventArgs
	{
		private ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> m_labels;

		public ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> Labels {
			get {
				return m_labels;
			}
		}

		#region Constructors

		/// <summary>
		/// Same shape as the encodings args: the base takes the shared values and the labels
		/// reference is kept as passed, with no null check.
		/// </summary>
		internal OcaNetworkMediaPortDanteLabelsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> labels, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_labels = labels;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteMuteStateChangedEventArgs :
		PropertyChangedEventArgs
	{
		private Oca.Occ.DataTypes.Worker.OcaMuteState m_muteState;

		public Oca.Occ.DataTypes.Worker.OcaMuteState MuteState {
			get {
				return m_muteState;
			}
		}

		#region Constructors

		/// <summary>
		/// The mute state is stored as given and is not checked against any range here.
		/// </summary>
		internal OcaNetworkMediaPortDanteMuteStateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaMuteState muteState, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_muteState = muteState;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteSampleRateChangedEventArgs :
		PropertyChangedEventArgs
	{
		private Oca.Occ.DataTypes.Worker.OcaFrequency m_sampleRate;

		public Oca.Occ.DataTypes.Worker.OcaFrequency SampleRate {
			get {
				return m_sampleRate;
			}
		}

		#region Constructors

		/// <summary>
		/// The frequency is stored as given, so a zero or otherwise odd rate reaches handlers
		/// unchanged.
		/// </summary>
		internal OcaNetworkMediaPortDanteSampleRateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaFrequency sampleRate, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_sampleRate = sampleRate;
		}

		#endregion
	}

	#endregion

	#endregion
} // namespace Oca.Occ.Proxies.Workers.Networking.Events
