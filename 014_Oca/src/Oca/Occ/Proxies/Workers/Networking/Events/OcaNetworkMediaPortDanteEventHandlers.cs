using System.Collections.ObjectModel;

using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Worker;
using DataTypesNetworkMedia = Interop.DataTypes.Network.Media;
using Interop.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;
using System.Collections.ObjectModel;
using Interop.DataTypes.Network.Media;
using Oca.Occ.Proxies.Workers.Networking.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	#region Callbacks

	#region PropertyChanged

	/// <summary>
	/// Arguments for a change of the port's encodings. Like the other args classes in this file, it
	/// stores the value it is given without a null check and without copying it.
	/// </summary>
	public class OcaNetworkMediaPortDanteEncodingsChangedEventArgs :
		PropertyChangedEventArgs
	{
		private ReadOnlyCollection<Interop.DataTypes.Network.Media.OcaEncoding> m_encodings;

		/// <summary>
		/// A read-only view. Handlers cannot add or remove items through it, but it reflects any
		/// later change to the collection the caller passed.
		/// </summary>
		public ReadOnlyCollection<Interop.DataTypes.Network.Media.OcaEncoding> Encodings {
			get {
				return m_encodings;
			}
		}

		#region Constructors

		internal OcaNetworkMediaPortDanteEncodingsChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Interop.DataTypes.Network.Media.OcaEncoding> encodings, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_encodings = encodings;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteLabelsChangedEventArgs :
		PropertyChangedEventArgs
	{
		private ReadOnlyCollection<Interop.DataTypes.OcaString> m_labels;

		/// <summary>
		/// A read-only view like Encodings. It is null if the caller passed null.
		/// </summary>
		public ReadOnlyCollection<Interop.DataTypes.OcaString> Labels {
			get {
				return m_labels;
			}
		}

		#region Constructors

		internal OcaNetworkMediaPortDanteLabelsChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Interop.DataTypes.OcaString> labels, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_labels = labels;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteMuteStateChangedEventArgs :
		PropertyChangedEventArgs
	{
		private Interop.DataTypes.Worker.OcaMuteState m_muteState;

		public Interop.DataTypes.Worker.OcaMuteState MuteState {
			get {
				return m_muteState;
			}
		}

		#region Constructors

		internal OcaNetworkMediaPortDanteMuteStateChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.Worker.OcaMuteState muteState, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_muteState = muteState;
		}

		#endregion
	}

	public class OcaNetworkMediaPortDanteSampleRateChangedEventArgs :
		PropertyChangedEventArgs
	{
		private Interop.DataTypes.Worker.OcaFrequency m_sampleRate;

		public Interop.DataTypes.Worker.OcaFrequency SampleRate {
			get {
				return m_sampleRate;
			}
		}

		#region Constructors

		internal OcaNetworkMediaPortDanteSampleRateChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, Interop.DataTypes.Worker.OcaFrequency sampleRate, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
			base(sessionID, context, emitterONo, changeType) {
			m_sampleRate = sampleRate;
		}

		#endregion
	}

	#endregion

	#endregion
} // namespace Oca.Occ.Proxies.Workers.Networking.Events
