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
    ///     for grouper enrollments changed events.  The stateful information are available through properites that follow the C#
    ///     and .NET coding conventions.
	/// </summary>	
	public class OcaGrouperEnrollmentsChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Stores the constructor's collection reference unchanged. Enrollments returns the same
		/// read-only instance on every read.
		/// </summary>
		ReadOnlyCollection<OcaGrouperEnrollment> m_enrollments;

		/// <summary>
		/// Property accessor for the enrollments affected by the event
		/// </summary>
		public ReadOnlyCollection<OcaGrouperEnrollment> Enrollments
		{
			get { return m_enrollments; }
		}
		/// <summary>
		/// Internal, so only this assembly constructs it, normally from the list converted in
		/// OnEnrollmentsChanged.
		/// </summary>
		internal OcaGrouperEnrollmentsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaGrouperEnrollment> enrollments, OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			m_enrollments = enrollments;		
		}
	}
}
