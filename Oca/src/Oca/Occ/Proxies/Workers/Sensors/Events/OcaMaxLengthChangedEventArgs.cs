/*
 * Carries one change of a string sensor's maximum length. The unsigned 16-bit value is stored at
 * construction and read through MaxLen, while session, context, emitter and change type are held
 * by the PropertyChangedEventArgs base. The internal constructor limits creation to this assembly.
 */
#region Using Directives

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	public class OcaMaxLengthChangedEventArgs : PropertyChangedEventArgs
	{
		internal OcaMaxLengthChangedEventArgs(OcaSessionID sessionID, 
				 Oca.Occ.DataTypes.OcaBlob context, 
				 OcaONo emitterONo, 
				 OcaUint16 maxLength, 
				 Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			this.m_maxLength = maxLength;
		}
		public OcaUint16 MaxLen
		{
			get
			{
				return this.m_maxLength;
			}
		}
		private OcaUint16 m_maxLength;
	}
}
