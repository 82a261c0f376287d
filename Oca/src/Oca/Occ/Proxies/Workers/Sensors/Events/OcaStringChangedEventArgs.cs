/*
 * Carries one change of a string sensor's string value, kept as an OcaString and exposed through
 * the read-only String property. Session, context, emitter and change type are passed to the
 * PropertyChangedEventArgs base. Only code inside this assembly can create it, because the
 * constructor is internal.
 */
#region Using Directives

using System;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	public class OcaStringChangedEventArgs : PropertyChangedEventArgs
	{
				internal OcaStringChangedEventArgs(OcaSessionID sessionID, 
				 Oca.Occ.DataTypes.OcaBlob context, 
				 OcaONo emitterONo, 
				 Oca.Occ.DataTypes.OcaString stringData, 
				 Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			this.m_string = stringData;
		}
		public Oca.Occ.DataTypes.OcaString String
		{
			
			get
			{
				return this.m_string;
			}
		}
		private Oca.Occ.DataTypes.OcaString m_string;
	}
}
