/*
 * Carries the single flow reported as added for a manual receive flow notification.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Ixdalin.Omneo.DataTypes.Network;

namespace Ixdalin.Omneo.Events
{
	public partial class OmneoManualRxFlowAddedEventArgs : OcaEventArgs
	{
		public OmneoNetworkDanteFlow AddedFlow
		{
			get
			{
				return m_addedFlow;
			}
		}

		/// <summary>
		/// Stores the flow reference as given; it may be null.
		/// </summary>
		internal OmneoManualRxFlowAddedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OmneoNetworkDanteFlow addedFlow) : base(sessionID, context, emitterONo)
		{
			m_addedFlow = addedFlow;
		}
	}
}
