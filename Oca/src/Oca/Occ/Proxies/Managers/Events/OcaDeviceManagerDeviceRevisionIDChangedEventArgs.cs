using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// The event data that is passed when an <see cref="OcaDeviceManager.DeviceRevisionIDChanged"/> event occurs.
	/// </summary>
	public class OcaDeviceManagerDeviceRevisionIDChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Assigned once in the constructor; no setter exists, so listeners all see the same
		/// revision value.
		/// </summary>
		private OcaString m_revisionID;

		/// <summary>
		/// The new value of <see cref="OcaDeviceManager.RevisionID"/>.
		/// </summary>
		public OcaString RevisionID
		{
			get { return m_revisionID; }
		}

		/// <summary>
		/// Internal constructor: only the proxy layer creates these. Shared fields are handled by
		/// the base class, and only the revision is kept here.
		/// </summary>
		internal OcaDeviceManagerDeviceRevisionIDChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
			OcaString revisionID,
			OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_revisionID = revisionID;

		}
	}
}
