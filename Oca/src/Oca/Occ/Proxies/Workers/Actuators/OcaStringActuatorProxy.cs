/*
 * Proxy for a remote string actuator. SetSetting sends a new string value for the target object
 * through a native call. EndSetSetting passes a handle to the matching native end call. Both map
 * the returned native status to the managed OcaStatus by numeric cast.
 */
using System;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Actuators {
	public class OcaStringActuatorProxy : OcaBasicActuatorProxy {
		public OcaStringActuatorProxy (OcaSessionID sessionID, OcaONo targetONo) : base (sessionID, targetONo) {

		}
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetSetting (Oca.Occ.DataTypes.OcaString setting) {
			// The cast to object makes this a plain reference check that bypasses any == operator
			// defined on OcaString.
			if (null == (object)setting) throw new ArgumentNullException ("setting");
			OcaONo oca_targetONo = this.TargetONo;
			global::OcaNative.OcaStatus result = global::OcaNative.external_methods._setSetting ((UInt16)this.SessionID, (UInt32)oca_targetONo, setting);
			// Keeps setting reachable until the native call has returned, so the garbage collector
			// can't reclaim it while native code may still be using it.
			GC.KeepAlive (setting);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
		}
		/// <summary>
		/// Sends only the session, as UInt16, and the handle, as UInt32; the target object number
		/// is not passed.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSetting (OcaUint32 handle) {
			global::OcaNative.OcaStatus result = global::OcaNative.external_methods._endSetSetting ((UInt16)this.SessionID, (UInt32)handle);
			return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
		}
	}
}
