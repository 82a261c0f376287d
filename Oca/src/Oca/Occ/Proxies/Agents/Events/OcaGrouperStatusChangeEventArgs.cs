namespace Oca.Occ.Proxies.Agents.Events
{
	using System.Resources;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;
	///	<summary>
    ///     This class contains stateful information including endpoint, event source and property value
    ///     for grouper status change events.  The stateful information are available through properites that follow the C#
    ///     and .NET coding conventions.
	/// </summary>	
	public class OcaGrouperStatusChangeEventArgs : OcaEventArgs
	{
		
		/// <summary>
		/// This class derives from OcaEventArgs, not PropertyChangedEventArgs, so every status
		/// detail is stored in its own fields.
		/// </summary>
		OcaUint16					m_groupIndex;
		OcaUint16					m_citizenIndex;
		/// <summary>
		/// Kept here because the base constructor takes no change type. Its type is
		/// OcaGrouperStatusChangeType, not OcaPropertyChangeType.
		/// </summary>
		OcaGrouperStatusChangeType	m_changeType;
		
		/// <summary>
		/// The index of the group whose status changed.
		/// </summary>
		public OcaUint16 GroupIndex
		{
			get { return m_groupIndex; }
		}
        /// <summary>
		/// The index of the citizen whose status changed.
		/// </summary>
		public OcaUint16 CitizenIndex
		{
			get { return m_citizenIndex; }
		}
		/// <summary>
		/// The type of status change.
		/// </summary>
		public OcaGrouperStatusChangeType ChangeType
		{
			get { return m_changeType; }
		}

		/// <summary>
		/// Internal, so only this assembly constructs it. The indices are stored as received, with
		/// no bounds check against the grouper's current lists.
		/// </summary>
		internal OcaGrouperStatusChangeEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 groupIndex, OcaUint16 citizenIndex, OcaGrouperStatusChangeType changeType)
			: base(sessionID, context, emitterONo)
		{
			m_groupIndex	= groupIndex;
			m_citizenIndex	= citizenIndex;
			m_changeType	= changeType;
		}
	}
}
