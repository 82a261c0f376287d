/*
 * Client-side calls for a remote time-source object. The calls cover the protocol, SDP parameters,
 * reference type, reference ID and reset. Each Set or Reset sends the session ID and TargetONo to
 * a native method and returns its byte result as OcaStatus. Each matching End method sends the
 * session ID and a handle instead. Reference-type arguments are null-checked and kept alive across
 * the native call.
 */
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaCoding;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents
{
	public class OcaTimeSourceProxy : OcaAgentProxy
	{
		public OcaTimeSourceProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
		{
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus SetProtocol(Oca.Occ.DataTypes.Clocking.OcaTimeProtocol protocol)
		{
			// Enum-valued arguments are not null-checked and are passed after a plain cast.
			OcaONo targetONo = TargetONo;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceSetProtocol((ushort)base.SessionID, (uint)targetONo, (OcaTimeProtocol)protocol);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetProtocol(OcaUint32 handle)
		{
			// Passes the session and the caller's handle only, not the target object number.
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceEndSetProtocol((ushort)base.SessionID, (uint)handle);
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetParameters(Oca.Occ.DataTypes.Network.MediaCoding.OcaSDPString parameters)
		{
			// A null parameters string throws before anything is sent.
			if (null == parameters)
			{
				throw new ArgumentNullException("parameters");
			}
			OcaONo targetONo = TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus result = (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceSetParameters((ushort)base.SessionID, (uint)targetONo, parameters.op_Implicit());
			// Keeps parameters reachable until the native call returns, so its converted form
			// stays valid for the call.
			GC.KeepAlive((object)parameters);
			return result;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetParameters(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceEndSetParameters((ushort)base.SessionID, (uint)handle);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus SetReferenceType(Oca.Occ.DataTypes.Clocking.OcaTimeReferenceType referenceType)
		{
			OcaONo targetONo = TargetONo;
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceSetReferenceType((ushort)base.SessionID, (uint)targetONo, (OcaTimeReferenceType)referenceType);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetReferenceType(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceEndSetReferenceType((ushort)base.SessionID, (uint)handle);
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetReferenceID(Oca.Occ.DataTypes.OcaString id)
		{
			if (null == id)
			{
				throw new ArgumentNullException("id");
			}
			OcaONo targetONo = TargetONo;
			// Same null check and keep-alive pattern as SetParameters, applied to the reference ID
			// string.
			Oca.Occ.DataTypes.Framework.OcaStatus result = (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceSetReferenceID((ushort)base.SessionID, (uint)targetONo, id.op_Implicit());
			GC.KeepAlive((object)id);
			return result;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetReferenceID(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceEndSetReferenceID((ushort)base.SessionID, (uint)handle);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus Reset()
		{
			OcaONo targetONo = TargetONo;
			// Reset takes no payload, only the session and target object number.
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceReset((ushort)base.SessionID, (uint)targetONo);
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndReset(OcaUint32 handle)
		{
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.TimeSourceEndReset((ushort)base.SessionID, (uint)handle);
		}
	}
}
