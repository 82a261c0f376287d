using System.Collections.ObjectModel;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// The event data that is passed when an <see cref="OcaDeviceTimeManager.TimeSourcesChanged"/> event occurs.
	/// </summary>
	public class OcaDeviceTimeManagerTimeSourcesChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Stores the list reference as given, with no copy; the read-only wrapper stops listeners
		/// from editing it through this property.
		/// </summary>
		private ReadOnlyCollection<OcaONo> m_timeSources;

		/// <summary>
		/// The new value of <see cref="OcaDeviceTimeManager.TimeSources"/>.
		/// </summary>
		public ReadOnlyCollection<OcaONo> TimeSources
		{
			get { return m_timeSources; }
		}

		internal OcaDeviceTimeManagerTimeSourcesChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
			ReadOnlyCollection<OcaONo> timeSources,
			OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			// The collection is stored exactly as passed, with no null check, so an absent list
			// reaches listeners as null.
			m_timeSources = timeSources;

		}
	}
}
