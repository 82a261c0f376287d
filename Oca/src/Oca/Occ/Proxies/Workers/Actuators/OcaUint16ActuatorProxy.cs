/*
 * Writes a 16-bit unsigned setting to one target object in one session through the native layer.
 * SetSetting passes the session ID, the target object number and the setting as ushort, while
 * EndSetSetting passes only the session and a handle. Both return the native code cast to
 * OcaStatus.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.Actuators
{
  /// <summary>
  /// A proxy for a Uint16Actuator object.
  /// </summary>
  public class OcaUint16ActuatorProxy: OcaBasicActuatorProxy
  {
    // Constructor
    public OcaUint16ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
    {
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus SetSetting(OcaUint16 setting)
    {
      OcaONo targetONo = this.TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.Uint16ActuatorSetSetting(
        (ushort) this.SessionID,
        (uint) targetONo,
        (ushort) setting);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSetting(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.Uint16ActuatorEndSetSetting(
        (ushort) this.SessionID,
        (uint) handle);
    }
  }
}
