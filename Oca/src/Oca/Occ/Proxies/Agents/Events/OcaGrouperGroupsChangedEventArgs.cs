namespace Oca.Occ.Proxies.Agents.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Agent;
    using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.Proxies.Events;
    using System.Collections.ObjectModel;
	using System.Resources;
	///	<summary>
    ///     This class contains stateful information including endpoint, event source and property value
    ///     for grouper groups changed events.  The stateful information are available through properites that follow the C#
    ///     and .NET coding conventions.
	/// </summary>	
	public class OcaGrouperGroupsChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Holds the collection exactly as passed to the constructor, and no copy is made here.
		/// Callers get a read-only view of it.
		/// </summary>
		ReadOnlyCollection<OcaGrouperGroup> m_groups;

		/// <summary>
		/// Property accessor for the groups affected by the event
		/// </summary>
		public ReadOnlyCollection<OcaGrouperGroup> Groups
		{
			get { return m_groups; }
		}
		/// <summary>
		/// Internal, so only this assembly constructs it, normally from the list converted in
		/// OnGroupsChanged.
		/// </summary>
		internal OcaGrouperGroupsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaGrouperGroup> groups, OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			m_groups = groups;		
		}
	}
}
