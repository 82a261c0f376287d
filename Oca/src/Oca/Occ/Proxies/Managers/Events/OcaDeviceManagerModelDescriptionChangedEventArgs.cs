using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// The event data that is passed when an <see cref="OcaDeviceManager.ModelDescriptionChanged"/> event occurs.
	/// </summary>
	public class OcaDeviceManagerModelDescriptionChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Set only by the constructor, so each event instance carries one fixed snapshot of the
		/// model description for every listener.
		/// </summary>
		private OcaModelDescription m_modelDescription;

		/// <summary>
		/// The new value of <see cref="OcaDeviceManager.ModelDescription"/>.
		/// </summary>
		public OcaModelDescription ModelDescription
		{
			get { return m_modelDescription; }
		}

		/// <summary>
		/// Internal so only the proxy layer raises this event; the session, context, emitter and
		/// change kind go to the base class unchanged.
		/// </summary>
		internal OcaDeviceManagerModelDescriptionChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo,
			OcaModelDescription modelDescription,
			OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_modelDescription = modelDescription;

		}
	}
}
