using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// The event data that is passed when an <see cref="OcaDeviceTimeManager.CurrentDeviceTimeSourceChanged"/> event occurs.
	/// </summary>
	public class OcaDeviceTimeManagerCurrentDeviceTimeSourceChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Holds the object number of the newly selected time source, set once by the constructor
		/// and never changed afterwards.
		/// </summary>
		private OcaONo m_timeSource;

		/// <summary>
		/// The new value of <see cref="OcaDeviceTimeManager.CurrentDeviceTimeSource"/>.
		/// </summary>
		public OcaONo TimeSource
		{
			get { return m_timeSource; }
		}

		internal OcaDeviceTimeManagerCurrentDeviceTimeSourceChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
			OcaONo timeSource,
			OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			// Stored without validation; the base constructor has already recorded the emitter,
			// session, context and change kind.
			m_timeSource = timeSource;

		}
	}
}
