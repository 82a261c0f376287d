using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Networks.Events
{
	/// <summary>
	/// <see cref="OcaApplicationNetworkLabelChangedEventArgs"/> Represents the on label changed event arguments
	/// </summary>
	public class OcaApplicationNetworkLabelChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		/// <summary>
		/// Set once in the constructor and exposed read-only, so a handler cannot alter what other
		/// handlers see.
		/// </summary>
		private Occ.DataTypes.OcaString m_label;
		#region Public Properties

		/// <summary>
		/// <see cref="Label"/> used to Represents the Label of a network
		/// </summary>
		public Occ.DataTypes.OcaString Label {
			get { return m_label; }
		}

		#endregion

        /// <summary>
        /// Internal so only the library builds these; changeType tells how the label property
        /// changed.
        /// </summary>
        internal OcaApplicationNetworkLabelChangedEventArgs(Occ.DataTypes.Framework.OcaSessionID sessionID, Occ.DataTypes.OcaBlob context, Occ.DataTypes.Framework.OcaONo emitterONo, Occ.DataTypes.OcaString label, Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
		    : base (sessionID, context, emitterONo, changeType)
		{
			m_label = label;
		}
	}

	/// <summary>
	/// <see cref="OcaApplicationNetworkOwnerChangedEventArgs"/> Represents the on owner changed event arguments
	/// </summary>
	public class OcaApplicationNetworkOwnerChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
	{
		/// <summary>
		/// Object number of the owning object, stored as received without validation.
		/// </summary>
		private Occ.DataTypes.Framework.OcaONo m_owner;
		#region Public Properties

		/// <summary>
		/// <see cref="Owner"/> used to Represents the Owner of a network
		/// </summary>
		public Occ.DataTypes.Framework.OcaONo Owner {
			get { return m_owner; }
		}

		#endregion

        /// <summary>
        /// Internal constructor; owner is an object number, not a reference to the owning object.
        /// </summary>
        internal OcaApplicationNetworkOwnerChangedEventArgs(Occ.DataTypes.Framework.OcaSessionID sessionID, Occ.DataTypes.OcaBlob context, Occ.DataTypes.Framework.OcaONo emitterONo, Occ.DataTypes.Framework.OcaONo owner, Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
		    : base (sessionID, context, emitterONo, changeType)
		{
			m_owner = owner;
		}
	}

	/// <summary>
	/// <see cref="OcaApplicationNetworkStateChangedEventArgs"/> Represents the on network state changed event arguments
	/// </summary>
	public class OcaApplicationNetworkStateChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
	{
		#region Public Properties

		/// <summary>
		/// <see cref="State"/> used to Represents the State of a network
		/// </summary>
		public Occ.DataTypes.Network.OcaApplicationNetworkState State {
			get { return m_state; }
		}

		#endregion

        /// <summary>
        /// Internal constructor; the state is stored as received, and changeType reports the kind
        /// of change.
        /// </summary>
        internal OcaApplicationNetworkStateChangedEventArgs(Occ.DataTypes.Framework.OcaSessionID sessionID, Occ.DataTypes.OcaBlob context, Occ.DataTypes.Framework.OcaONo emitterONo, Occ.DataTypes.Network.OcaApplicationNetworkState state, Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
		    : base (sessionID, context, emitterONo, changeType)
		{
			m_state = state;
		}

        /// <summary>
        /// Declared after the constructor but still assigned only there, so State never changes
        /// after construction.
        /// </summary>
        private Occ.DataTypes.Network.OcaApplicationNetworkState m_state;
	}

	/// <summary>
	/// <see cref="OcaApplicationNetworkErrorCodeChangedEventArgs"/> Represents the on network error code changed event arguments
	/// </summary>
    public class OcaApplicationNetworkErrorCodeChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
	{
		#region Public Properties

		/// <summary>
		/// <see cref="ErrorCode"/> used to Represents the ErrorCode of a network
		/// </summary>
		public Occ.DataTypes.OcaUint16 ErrorCode {
			get { return m_errorCode; }
		}

		#endregion

        /// <summary>
        /// Internal constructor; errorCode is a 16-bit value from the network, kept unchanged.
        /// </summary>
        internal OcaApplicationNetworkErrorCodeChangedEventArgs(Occ.DataTypes.Framework.OcaSessionID sessionID, Occ.DataTypes.OcaBlob context, Occ.DataTypes.Framework.OcaONo emitterONo, Occ.DataTypes.OcaUint16 errorCode, Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base (sessionID, context, emitterONo, changeType)
		{
			m_errorCode = errorCode;
		}

		/// <summary>
		/// Assigned only in the constructor, so ErrorCode stays fixed for the lifetime of the
		/// arguments.
		/// </summary>
		private Occ.DataTypes.OcaUint16 m_errorCode;
	}
}
