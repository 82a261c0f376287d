/*
 * Proxy commands for a Dante network media port. Each command calls one native method with the
 * proxy's session and target object number, then converts the native status to the managed
 * OcaStatus by way of Int32 and byte. The label commands reject null strings, pass the strings'
 * native handles, and call GC.KeepAlive so the managed wrappers cannot be collected while the
 * native call is still using them. Each command has an EndXxx counterpart that sends only the
 * session and a handle, with no target, and converts its status the same way.
 */
using System;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies;
using DataTypesNetworkMedia = Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.Proxies.Workers.Networking.Events;

namespace Oca.Occ.Proxies.Workers.Networking
{
	public partial class OcaNetworkMediaPortDanteProxy :
		OcaNetworkMediaPortProxy
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OcaNetworkMediaPortDanteProxy"/> class.
		/// </summary>
		/// <param name="sessionID">The session to use.</param>
		/// <param name="targetONo">The object number of the target.</param>
		public OcaNetworkMediaPortDanteProxy(OcaSessionID sessionID, OcaONo targetONo) :
			base(sessionID, targetONo) {
		}

		#endregion

		#region Methods

		/// <summary>
		/// TargetONo is read once into a local and cast to UInt32 for the native call. A null label
		/// throws before anything is sent.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus AddLabel(Oca.Occ.DataTypes.OcaString label) {
			if (null == label) {
				throw new ArgumentNullException("label");
			}

			global::OcaNative.OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_AddLabel((UInt16)SessionID, (UInt32)_targetONo, label.Native);
			GC.KeepAlive(label);
			// The native status is widened to Int32 and then cut to byte before becoming the
			// managed status. Only values 0 to 255 map unchanged.
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		/// <summary>
		/// Sends only the session and the handle, which is converted from OcaUint32 to UInt32. The
		/// target object is not part of this call.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus EndAddLabel(OcaUint32 handle) {
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_EndAddLabel((UInt16)SessionID, (UInt32)handle);
		}

		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus RemoveLabel(Oca.Occ.DataTypes.OcaString label) {
			if (null == label) {
				throw new ArgumentNullException("label");
			}

			global::OcaNative.OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_RemoveLabel((UInt16)SessionID, (UInt32)_targetONo, label.Native);
			GC.KeepAlive(label);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndRemoveLabel(OcaUint32 handle) {
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_EndRemoveLabel((UInt16)SessionID, (UInt32)handle);
		}

		/// <summary>
		/// Both labels are checked before any native call, so a null newLabel throws without
		/// sending anything, even when oldLabel is valid.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus ReplaceLabel(Oca.Occ.DataTypes.OcaString oldLabel, Oca.Occ.DataTypes.OcaString newLabel) {
			if (null == oldLabel) {
				throw new ArgumentNullException("oldLabel");
			}

			if (null == newLabel) {
				throw new ArgumentNullException("newLabel");
			}

			global::OcaNative.OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_ReplaceLabel((UInt16)SessionID, (UInt32)_targetONo, oldLabel.Native, newLabel.Native);
			// Both wrappers are kept alive until after the native call returns, because the call
			// uses the native handles of both.
			GC.KeepAlive(oldLabel);
			GC.KeepAlive(newLabel);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndReplaceLabel(OcaUint32 handle) {
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_EndReplaceLabel((UInt16)SessionID, (UInt32)handle);
		}

		/// <summary>
		/// There is no null check and no KeepAlive here because no managed wrapper's handle is
		/// passed. The mute state is cut to byte and reinterpreted as the native enum.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus SetMuteState(Oca.Occ.DataTypes.Worker.OcaMuteState muteState) {
			global::OcaNative.OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_SetMuteState((UInt16)SessionID, (UInt32)_targetONo, (global::OcaNative.OcaMuteState)(byte)muteState);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetMuteState(OcaUint32 handle) {
			return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(Int32)global::OcaNative.NativeMethods.OcaNetworkMediaPortDanteProxy_EndSetMuteState((UInt16)SessionID, (UInt32)handle);
		}

		#endregion
	}
} // namespace Oca.Occ.Proxies.Workers.Networking
