using System;

using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Worker;
using Oca.Occ.Proxies;
using DataTypesNetworkMedia = Interop.DataTypes.Network.Media;
using Oca.Occ.Proxies.Workers.Networking.Events;

namespace Oca.Occ.Proxies.Workers.Networking
{
	/// <summary>
	/// Adds label and mute commands to the network media port proxy. Each command returns the
	/// native status narrowed to its low byte, then maps it to the managed OcaStatus.
	/// </summary>
	public class OcaNetworkMediaPortDanteProxy :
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
		/// label must not be null, because its Native pointer is handed to the native call.
		/// TargetONo is read once into a local before the call.
		/// </summary>
		public unsafe Interop.DataTypes.Framework.OcaStatus AddLabel(Interop.DataTypes.OcaString label) {
			if (null == label) {
				throw new ArgumentNullException("label");
			}

			global::OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = NativeMethods.OcaNetworkMediaPortDanteProxy_AddLabel((UInt16)SessionID, (UInt32)_targetONo, label.Native);
			// Keeps label reachable until the native call has returned, since only its Native
			// pointer was passed on.
			GC.KeepAlive(label);
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		/// <summary>
		/// Sends only the session and the handle. No target object number or label is passed.
		/// </summary>
		public Interop.DataTypes.Framework.OcaStatus EndAddLabel(OcaUint32 handle) {
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)NativeMethods.OcaNetworkMediaPortDanteProxy_EndAddLabel((UInt16)SessionID, (UInt32)handle);
		}

		public unsafe Interop.DataTypes.Framework.OcaStatus RemoveLabel(Interop.DataTypes.OcaString label) {
			if (null == label) {
				throw new ArgumentNullException("label");
			}

			global::OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = NativeMethods.OcaNetworkMediaPortDanteProxy_RemoveLabel((UInt16)SessionID, (UInt32)_targetONo, label.Native);
			GC.KeepAlive(label);
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Interop.DataTypes.Framework.OcaStatus EndRemoveLabel(OcaUint32 handle) {
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)NativeMethods.OcaNetworkMediaPortDanteProxy_EndRemoveLabel((UInt16)SessionID, (UInt32)handle);
		}

		public unsafe Interop.DataTypes.Framework.OcaStatus ReplaceLabel(Interop.DataTypes.OcaString oldLabel, Interop.DataTypes.OcaString newLabel) {
			if (null == oldLabel) {
				throw new ArgumentNullException("oldLabel");
			}

			if (null == newLabel) {
				throw new ArgumentNullException("newLabel");
			}

			global::OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = NativeMethods.OcaNetworkMediaPortDanteProxy_ReplaceLabel((UInt16)SessionID, (UInt32)_targetONo, oldLabel.Native, newLabel.Native);
			// Both strings must stay reachable until the call returns, because only their Native
			// pointers were passed.
			GC.KeepAlive(oldLabel);
			GC.KeepAlive(newLabel);
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Interop.DataTypes.Framework.OcaStatus EndReplaceLabel(OcaUint32 handle) {
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)NativeMethods.OcaNetworkMediaPortDanteProxy_EndReplaceLabel((UInt16)SessionID, (UInt32)handle);
		}

		/// <summary>
		/// muteState is a value type, so there is no null check. It is narrowed to a byte before
		/// becoming the native enum.
		/// </summary>
		public Interop.DataTypes.Framework.OcaStatus SetMuteState(Interop.DataTypes.Worker.OcaMuteState muteState) {
			global::OcaStatus _retVal;
			OcaONo _targetONo = TargetONo;
			_retVal = NativeMethods.OcaNetworkMediaPortDanteProxy_SetMuteState((UInt16)SessionID, (UInt32)_targetONo, (global::OcaMuteState)(byte)muteState);
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)_retVal;
		}

		public Interop.DataTypes.Framework.OcaStatus EndSetMuteState(OcaUint32 handle) {
			return (Interop.DataTypes.Framework.OcaStatus)(byte)(Int32)NativeMethods.OcaNetworkMediaPortDanteProxy_EndSetMuteState((UInt16)SessionID, (UInt32)handle);
		}

		#endregion
	}
} // namespace Oca.Occ.Proxies.Workers.Networking
