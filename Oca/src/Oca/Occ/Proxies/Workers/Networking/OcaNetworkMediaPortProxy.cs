/*
 * Wraps a remote network media port for client code. Each setter sends a request through a native
 * method, using this proxy's session ID and target object number. Each End method passes only the
 * session ID and a handle. Every result comes back as a native status code cast to OcaStatus.
 */
using System;

namespace Oca.Occ.Proxies.Workers.Networking
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.DataTypes.Network.Media;
	using Oca.Occ.DataTypes.BlockMatrix;
	using Oca.Occ.Proxies.Workers;
	public class OcaNetworkMediaPortProxy : OcaWorkerProxy
	{
		public OcaNetworkMediaPortProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
		{
		}

 		public OcaStatus SetNetwork(OcaONo network)
		{
		
			// TargetONo is read once into a local, then cast to the native 32-bit object number
			// for the call.
			OcaONo tempTargetONo = this.TargetONo;
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_SetNetwork((ushort)this.SessionID, (uint)tempTargetONo, (uint)network);
		}

		/// <summary>
		/// Only the session ID and the handle reach the native call; no target object number is
		/// passed.
		/// </summary>
		public OcaStatus EndSetNetwork(OcaUint32 handle)
		{
		
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_EndSetNetwork((ushort)this.SessionID, (uint)handle);
		}

 		public unsafe OcaStatus SetIDAdvertised(OcaNetworkMediaPortID idAdvertised)
		{
		
			// Casting to object forces a reference comparison, so an overloaded equality operator
			// on OcaNetworkMediaPortID can't let a null argument through to native code.
			if (null == (object)idAdvertised)
			{
				throw new ArgumentNullException("idAdvertised");
			}

			OcaONo tempTargetONo = this.TargetONo;
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_SetIDAdvertised((ushort)this.SessionID, (uint)tempTargetONo, idAdvertised);
		}

		public OcaStatus EndSetIDAdvertised(OcaUint32 handle)
		{
		
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_EndSetIDAdvertised((ushort)this.SessionID, (uint)handle);
		}

 		public OcaStatus SetSourceOrSink(OcaNetworkMediaSourceOrSink sourceOrSink)
		{
		
			OcaONo tempTargetONo = this.TargetONo;
			// The managed source-or-sink value is converted to the native type before the call.
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_SetSourceOrSink((ushort)this.SessionID, (uint)tempTargetONo, (global::OcaNative.OcaNetworkMediaSourceOrSink)sourceOrSink);
		}

		public OcaStatus EndSetSourceOrSink(OcaUint32 handle)
		{
		
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_EndSetSourceOrSink((ushort)this.SessionID, (uint)handle);
		}


		public OcaStatus EndSetMap(OcaUint32 handle)
		{
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_EndSetMap((ushort)this.SessionID, (uint)handle);
		}

 		public OcaStatus DeleteConnection(OcaNetworkMediaConnectionID id)
		{
		
			OcaONo tempTargetONo = this.TargetONo;
			// The connection ID is converted to a 16-bit value for the native call.
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_DeleteConnection((ushort)this.SessionID, (uint)tempTargetONo, (ushort)id);
		}

		public OcaStatus EndDeleteConnection(OcaUint32 handle)
		{
		
			return (OcaStatus)global::OcaNative.NativeMethods.OcaNetworkMediaPortProxy_EndDeleteConnection((ushort)this.SessionID, (uint)handle);
		}
	}
}
