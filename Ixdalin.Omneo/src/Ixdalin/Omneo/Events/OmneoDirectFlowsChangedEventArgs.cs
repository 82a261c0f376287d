/*
 * Carries a map of direct flows, keyed by 16-bit index, together with a property-change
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
	public partial class OmneoDirectFlowsChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Returns the dictionary instance given to the constructor, not a copy.
		/// </summary>
		public IDictionary<OcaUint16, OmneoNetworkDanteFlow> DirectFlows
		{
			get
			{
				return m_directFlows;
			}
		}

		/// <summary>
		/// Internal, so only this assembly creates these arguments.
		/// </summary>
		internal OmneoDirectFlowsChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, IDictionary<OcaUint16, OmneoNetworkDanteFlow> flows, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_directFlows = flows;
		}
	}
}
