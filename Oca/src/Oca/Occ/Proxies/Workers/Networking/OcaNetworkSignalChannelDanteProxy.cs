/*
 * Extends OcaNetworkSignalChannelProxy with native calls that set a channel label on the object
 * addressed by the proxy's session ID and target object number. It also adds a call that takes a
 * handle for the same operation.
 */
namespace Oca.Occ.Proxies.Workers.Networking
{
	using System;
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;

	[global::System.Reflection.ObfuscationAttribute (ApplyToMembers=false, Exclude=true, Feature="renaming")]
	public class OcaNetworkSignalChannelDanteProxy : OcaNetworkSignalChannelProxy 
	{
		public OcaNetworkSignalChannelDanteProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) {}
		public unsafe OcaStatus SetChannelLabel(OcaString channelLabel)
		{
			// A null label is rejected before any native call is made.
			if (null == (object)channelLabel)
				throw new ArgumentNullException("channelLabel");

			OcaSessionID sessionID_0;
			OcaONo targetONo_1;
			global::OcaNative.OcaStatus result;
			

			sessionID_0 = SessionID;
			targetONo_1 = TargetONo;
			
			// Passes the native OcaString pointer. GC.KeepAlive afterwards keeps channelLabel
			// alive until the native call returns, so its native string is not released during the
			// call.
			result = global::OcaNative.Module1.OcaNetworkSignalChannelDanteProxy_SetChannelLabel((ushort)sessionID_0,(uint)targetONo_1,channelLabel.op_Implicit());
			GC.KeepAlive(channelLabel);
			return (OcaStatus)result;
		}

		public OcaStatus EndSetChannelLabel(OcaUint32 handle)
		{
			OcaSessionID sessionID_0;
			OcaUint32 handle_1;
			OcaStatus result;

			sessionID_0 = SessionID;
			handle_1 = (OcaUint32)(handle);
			
			// Only the session ID and the handle are sent; TargetONo is not used here.
			result = (OcaStatus)global::OcaNative.Module1.OcaNetworkSignalChannelDanteProxy_EndSetChannelLabel((ushort)sessionID_0,(uint)handle_1);
			return result;
		}
	}
}
