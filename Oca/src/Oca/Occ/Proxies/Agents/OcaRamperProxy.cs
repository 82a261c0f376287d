/*
 * Client-side proxy for a remote ramper that is identified by a session ID and a target object
 * number. Each Set… method and Control read SessionID and TargetONo from the base proxy, cast them
 * and the argument to the raw types a native method expects, and cast the returned code back to
 * OcaStatus. Each matching End… method sends only the session ID and a caller-supplied handle, not
 * the target, and likewise returns a status.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Agents.Events;


namespace Oca.Occ.Proxies.Agents
{
  public partial class OcaRamperProxy : OcaAgentProxy
  {
    /// <summary>
    /// Only passes both identifiers to OcaAgentProxy; no native call happens at construction.
    /// </summary>
    public OcaRamperProxy(
      OcaSessionID sessionID,
      OcaONo targetONo)
      : base(
      sessionID,
      targetONo)
    {
    }
    /// <summary>
    /// Sends the run command to the ramper; the status is the native return code converted to
    /// OcaStatus without further interpretation.
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus Control(
      Oca.Occ.DataTypes.Agent.OcaRamperRunCommand command)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_Control((UInt16)sessionID, (UInt32)targetONo, (OcaRamperRunCommand)command);
    }
    /// <summary>
    /// Takes a handle instead of the target object number, so the call is identified only by the
    /// session and that handle.
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndControl(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndControl((UInt16)sessionID, (UInt32)handle);
    }
    unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetRampedProperty(
      Oca.Occ.DataTypes.Framework.OcaProperty property)
    {
      // Null is rejected before any native call, so no request goes out for a missing property.
      if ( null == property) throw new ArgumentNullException("property");
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      // The property object is passed without an explicit cast, unlike the scalar arguments in the
      // other setters.
      OcaStatus status = (OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetRampedProperty((UInt16)sessionID, (UInt32)targetONo, property);
      // Keeps property reachable until the native call has returned, so the garbage collector
      // cannot reclaim it while native code may still be using it.
      GC.KeepAlive(property);
      return (Oca.Occ.DataTypes.Framework.OcaStatus)status;
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetRampedProperty(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetRampedProperty((UInt16)sessionID, (UInt32)handle);
    }
    /// <summary>
    /// Time mode enum is passed through a cast to the native method's parameter type.
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetTimeMode(
      Oca.Occ.DataTypes.Agent.OcaRamperTimeMode timeMode)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetTimeMode((UInt16)sessionID, (UInt32)targetONo, (OcaRamperTimeMode)timeMode);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetTimeMode(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetTimeMode((UInt16)sessionID, (UInt32)handle);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus SetStartTime(
      OcaTimeOfDay startTime)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      // The start time is sent to native code as a 64-bit unsigned integer.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetStartTime((UInt16)sessionID, (UInt32)targetONo, (UInt64)startTime);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetStartTime(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetStartTime((UInt16)sessionID, (UInt32)handle);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus SetDuration(
      OcaTimeInterval duration)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      // The duration is converted to a 32-bit float for the native call.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetDuration((UInt16)sessionID, (UInt32)targetONo, (float)duration);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetDuration(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetDuration((UInt16)sessionID, (UInt32)handle);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus SetInterpolationLaw(
      Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw law)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      // Interpolation law enum is cast for the native call, the same pattern as SetTimeMode.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetInterpolationLaw((UInt16)sessionID, (UInt32)targetONo, (OcaRamperInterpolationLaw)law);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetInterpolationLaw(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetInterpolationLaw((UInt16)sessionID, (UInt32)handle);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus SetGoal(
      OcaFloat64 goal)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      // The goal is sent as a double, the native form of OcaFloat64.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_SetGoal((UInt16)sessionID, (UInt32)targetONo, (double)goal);
    }
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetGoal(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      // Like the other End… methods, sends only the session and handle and returns the native
      // status.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaRamper_EndSetGoal((UInt16)sessionID, (UInt32)handle);
    }
  }
}
