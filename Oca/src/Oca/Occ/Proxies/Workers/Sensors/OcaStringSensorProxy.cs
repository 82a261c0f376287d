/*
 * Client-side proxy for a string sensor object, identified by a session and a target object
 * number. SetMaxLen passes a new maximum length to the native layer for that object, and
 * EndSetMaxLen passes a handle along with the session. Each method returns the native status,
 * narrowed through int to byte, as an OcaStatus.
 */
#region Using Directives

using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

#endregion

namespace Oca.Occ.Proxies.Workers.Sensors
{
	public class OcaStringSensorProxy : OcaBasicSensorProxy
	{
			 public OcaStringSensorProxy(OcaSessionID sessionID, 
		 OcaONo targetONo)
			: base(sessionID, targetONo)
		{
		}
		public Oca.Occ.DataTypes.Framework.OcaStatus SetMaxLen(OcaUint16 maxLen)
		{
			var targetONo = base.TargetONo;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)((byte)((int)global::OcaNative.NativeMethods.OcaStringSensor_SetMaxLen((ushort)base.SessionID, (uint)targetONo, (ushort)maxLen)));
		}
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetMaxLen(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)((byte)((int)global::OcaNative.NativeMethods.OcaStringSensor_EndSetMaxLen((ushort)base.SessionID, (uint)handle)));
		}
	}
}
