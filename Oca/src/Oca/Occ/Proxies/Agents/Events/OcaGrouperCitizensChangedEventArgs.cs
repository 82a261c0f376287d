namespace Oca.Occ.Proxies.Agents.Events
{
	using System.Resources;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Agent;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;
    using System.Collections.ObjectModel;
	///	<summary>
    ///     This class contains stateful information including endpoint, event source and property value
    ///     for grouper citizens changed events.  The stateful information are available through properites that follow the C#
    ///     and .NET coding conventions.
	/// </summary>	
	public class OcaGrouperCitizensChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Stores the constructor's collection reference unchanged. Citizens returns the same
		/// read-only instance every time.
		/// </summary>
		ReadOnlyCollection<OcaGrouperCitizen> m_citizens;

		/// <summary>
		/// Property accessor for the citizens affected by the event
		/// </summary>
		public ReadOnlyCollection<OcaGrouperCitizen> Citizens
		{
			get { return m_citizens; }
		}
		/// <summary>
		/// Internal, so only this assembly constructs it, normally from the list converted in
		/// OnCitizensChanged.
		/// </summary>
		internal OcaGrouperCitizensChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaGrouperCitizen> citizens, OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			m_citizens = citizens;		
		}
	}
}
