/*
 * Sends switch commands for one target object in one session to the native layer. Each setter
 * turns its managed arguments into primitive values, calls the matching native function with the
 * session ID and the target object number, and casts the returned code to OcaStatus. The End
 * methods pass only the session and a handle, not the target object number.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;

namespace Oca.Occ.Proxies.Workers.Actuators
{
  /// <summary>
  /// A proxy for a Switch object.
  /// </summary>
  public class OcaSwitchProxy: OcaActuatorProxy
  {
    // Constructor
    public OcaSwitchProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
    {
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus SetPosition(OcaUint16 position)
    {
      // TargetONo is read once into a local; it is narrowed to uint and the session ID to ushort
      // to match the native signature.
      OcaONo targetONo = this.TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchSetPosition(
        (ushort) this.SessionID,
        (uint) targetONo,
        (ushort) position);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPosition(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchEndSetPosition(
        (ushort) this.SessionID,
        (uint) handle);
    }

    /// <summary>
    /// A null name is rejected before any native call. GC.KeepAlive keeps name reachable until the
    /// native call has returned, so it cannot be collected while the value that op_Implicit
    /// produced from it is still in use.
    /// </summary>
    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetPositionName(OcaUint16 index, Oca.Occ.DataTypes.OcaString name)
    {
      if (null == (object) name)
        throw new ArgumentNullException(nameof (name));
      OcaONo targetONo = this.TargetONo;
      OcaStatus ocaStatus = (OcaStatus)global::OcaNative.NativeMethods.SwitchSetPositionName((ushort) this.SessionID, (uint) targetONo, (ushort) index, name.op_Implicit());
      GC.KeepAlive((object) name);
      return (Oca.Occ.DataTypes.Framework.OcaStatus) ocaStatus;
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionName(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchEndSetPositionName(
        (ushort) this.SessionID,
        (uint) handle);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionNames(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchEndSetPositionNames(
        (ushort) this.SessionID,
        (uint) handle);
    }

    /// <summary>
    /// The OcaBoolean is converted to bool and the index to ushort before the native call; this
    /// method does no range check on the index.
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetPositionEnabled(OcaUint16 index, OcaBoolean enabled)
    {
      OcaONo targetONo = this.TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchSetPositionEnabled(
        (ushort) this.SessionID,
        (uint) targetONo,
        (ushort) index,
        (bool)enabled);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionEnabled(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchEndSetPositionEnabled(
        (ushort) this.SessionID,
        (uint) handle);
    }

    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPositionEnableds(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.SwitchEndSetPositionEnableds(
        (ushort) this.SessionID,
        (uint) handle);
    }
  }
}
