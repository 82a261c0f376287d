/*
 * Carries a map of local flows, keyed by 16-bit index, together with a property-change
 * notification.
 */
using System.Collections.Generic;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Ixdalin.Omneo.DataTypes.Network;

namespace Ixdalin.Omneo.Events
{
	public partial class OmneoLocalFlowsChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Returns the dictionary instance given to the constructor, not a copy.
		/// </summary>
		public IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> LocalFlows
		{
			get
			{
				return m_LocalFlows;
			}
		}

		/// <summary>
		/// Internal, so only this assembly creates these arguments.
		/// </summary>
		internal OmneoLocalFlowsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, IDictionary<OcaUint16, OmneoNetworkDanteLocalFlow> flows, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_LocalFlows = flows;
		}
	}
}
