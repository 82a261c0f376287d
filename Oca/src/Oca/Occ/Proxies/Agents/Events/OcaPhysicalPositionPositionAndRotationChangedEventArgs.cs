/*
 * Event arguments for a position-and-rotation change. They carry the new value alongside the
 * session, context, emitter and change type kept by the base class.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
	public class OcaPhysicalPositionPositionAndRotationChangedEventArgs : PropertyChangedEventArgs
	{
		private Oca.Occ.DataTypes.Agent.OcaPositionAndRotation m_positionAndRotation;

		public Oca.Occ.DataTypes.Agent.OcaPositionAndRotation PositionAndRotation => m_positionAndRotation;

		/// <summary>
		/// Internal, so only this assembly creates these arguments. The value is stored once and
		/// exposed read-only.
		/// </summary>
		internal OcaPhysicalPositionPositionAndRotationChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Agent.OcaPositionAndRotation positionAndRotation, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_positionAndRotation = positionAndRotation;
		}
	}
}
