/*
 * Proxy for a remote signal-output object, addressed by session and target object number. It adds
 * nothing beyond what OcaActuatorProxy provides.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Actuators {
	public class OcaSignalOutputProxy : OcaActuatorProxy {
		public OcaSignalOutputProxy (OcaSessionID sessionID, OcaONo targetONo) : base (sessionID, targetONo) {

		}
	}
}
