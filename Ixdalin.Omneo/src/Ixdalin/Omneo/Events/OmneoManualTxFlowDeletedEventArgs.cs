/*
 * Carries the single flow reported as deleted for a manual transmit flow notification.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Ixdalin.Omneo.DataTypes.Network;

namespace Ixdalin.Omneo.Events
{
	public partial class OmneoManualTxFlowDeletedEventArgs : OcaEventArgs
	{
		public OmneoNetworkDanteFlow DeletedFlow
		{
			get
			{
				return m_deletedFlow;
			}
		}

		/// <summary>
		/// Stores the flow reference as given; it may be null.
		/// </summary>
		internal OmneoManualTxFlowDeletedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OmneoNetworkDanteFlow deletedFlow) : base(sessionID, context, emitterONo)
		{
			m_deletedFlow = deletedFlow;
		}
	}
}
