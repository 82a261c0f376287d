/*
 * Client-side calls for a remote physical-position object. Each Set method sends the session ID
 * and target object number to a native method and converts the returned byte into OcaStatus. The
 * End methods send the session ID with a handle instead of the target.
 */
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents
{
	public class OcaPhysicalPositionProxy : OcaAgentProxy
	{
		public OcaPhysicalPositionProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
		{
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetPositionAndRotation(Oca.Occ.DataTypes.Agent.OcaPositionAndRotation positionAndRotation)
		{
			// Reference arguments are rejected up front with ArgumentNullException before any
			// native call.
			if (null == positionAndRotation)
			{
				throw new ArgumentNullException("positionAndRotation");
			}
			OcaONo targetONo = TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus result = (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.PhysicalPositionSetPositionAndRotation((ushort)base.SessionID, (uint)targetONo, positionAndRotation.op_Implicit());
			// Keeps positionAndRotation reachable until the native call has returned, so it cannot
			// be collected or finalized while its converted form is in use.
			GC.KeepAlive((object)positionAndRotation);
			return result;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionAndRotation(OcaUint32 handle)
		{
			// Only the session and handle go to the native side. TargetONo is not used.
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.PhysicalPositionEndSetPositionAndRotation((ushort)base.SessionID, (uint)handle);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus SetPositionAndRotationFlags(Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags positionAndRotationFlags)
		{
			OcaONo targetONo = TargetONo;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.PhysicalPositionSetPositionAndRotationFlags((ushort)base.SessionID, (uint)targetONo, (OcaPositionAndRotationFlags)positionAndRotationFlags);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionAndRotationFlags(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.PhysicalPositionEndSetPositionAndRotationFlags((ushort)base.SessionID, (uint)handle);
		}
	}
}
