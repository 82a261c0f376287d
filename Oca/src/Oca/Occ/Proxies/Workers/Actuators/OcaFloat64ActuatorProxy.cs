using System.Security;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators
{
  using Oca.Occ.DataTypes.Framework;
  using Oca.Occ.DataTypes;

  /// <summary>
  /// The OcaFloat64ActuatorProxy class implements the 64-bit floating-point actuator interface.
  /// </summary>
  public unsafe partial class OcaFloat64ActuatorProxy : OcaBasicActuatorProxy
  {
    #region Constructors
    public OcaFloat64ActuatorProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
    {
    }
    #endregion


    #region Methods

    /// <summary>
    /// Set the actuator's setting.
    /// <param name="setting">The new Setting.</param>
    /// </summary>
    /// <returns>The result of the operation.</returns>
    public OcaStatus SetSetting(OcaFloat64 setting)
      {
            // The target object number is read once for the native call.
            OcaONo targetONo = TargetONo;
            // The native result is only cast and returned; callers must check the status.
            OcaStatus status = (OcaStatus) global::OcaNative.NativeMethods.Native_OcaFloat64ActuatorProxy_SetSetting(SessionID, targetONo, setting);
        return status;
    }

    /// <summary>
    /// Signify that the Setting has been completely set.
    /// </summary>
    /// <returns>The result of the operation.</returns>
    public OcaStatus EndSetSetting(OcaUint32 handle)
      {
            // Only the session and the handle reach the native call; no target object number is
            // passed.
            OcaStatus status = (OcaStatus) global::OcaNative.NativeMethods.Native_OcaFloat64ActuatorProxy_EndSetSetting(SessionID, handle);
	    return status;
      }
    #endregion
  }

}
