/*
 * Sets the temperature of one target object in one session through the native layer.
 * SetTemperature passes the session ID, the target object number and the temperature converted to
 * float. EndSetTemperature passes only the session and a handle. Both cast the native return code
 * to OcaStatus.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies;

namespace Oca.Occ.Proxies.Workers.Actuators
{
  /// <summary>
  /// A proxy for a TemperatureActuator object.
  /// </summary>
  public class OcaTemperatureActuatorProxy: OcaActuatorProxy
  {
    // Constructor
    public OcaTemperatureActuatorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
    {
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus SetTemperature(OcaTemperature temperature)
    {
      OcaONo targetONo = this.TargetONo;
      // The OcaTemperature is narrowed to float for the native call.
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.TemperatureActuatorSetTemperature(
        (ushort) this.SessionID,
        (uint) targetONo,
        (float) temperature);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetTemperature(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.TemperatureActuatorEndSetTemperature(
        (ushort) this.SessionID,
        (uint) handle);
    }
  }
}
