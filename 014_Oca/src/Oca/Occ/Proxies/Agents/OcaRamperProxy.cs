using System;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using Oca.Occ.MarshalHelpers;
using Interop.DataTypes;
using Interop.DataTypes.Reflection;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Agent;
using Interop.DataTypes.Worker;
using Oca.Occ.Proxies.Agents.Events;


namespace Oca.Occ.Proxies.Agents
{
  public partial class OcaRamperProxy : OcaAgentProxy
  {
    /// <summary>
    /// Only stores the session and target object number. No device call is made here.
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
    /// Every call sends the raw session ID and target object number taken from this proxy, then
    /// casts the native status back to the managed enum.
    /// </summary>
    public Interop.DataTypes.Framework.OcaStatus Control(
      Interop.DataTypes.Agent.OcaRamperRunCommand command)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_Control((UInt16)sessionID, (UInt32)targetONo, (OcaRamperRunCommand)command);
    }
    /// <summary>
    /// Takes only the session and the handle, not the target object number. The handle together
    /// with the session identifies the earlier call.
    /// </summary>
    public Interop.DataTypes.Framework.OcaStatus EndControl(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndControl((UInt16)sessionID, (UInt32)handle);
    }
    unsafe public Interop.DataTypes.Framework.OcaStatus SetRampedProperty(
      Interop.DataTypes.Framework.OcaProperty property)
    {
      // Checked here because a null reference cannot be marshaled to the native call.
      if ( null == property) throw new ArgumentNullException("property");
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      OcaStatus status = OcaRamper_SetRampedProperty((UInt16)sessionID, (UInt32)targetONo, property);
      // Keeps property reachable until the native call has returned. Otherwise the collector could
      // reclaim it while native code still reads it.
      GC.KeepAlive(property);
      return (Interop.DataTypes.Framework.OcaStatus)status;
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetRampedProperty(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetRampedProperty((UInt16)sessionID, (UInt32)handle);
    }
    public Interop.DataTypes.Framework.OcaStatus SetTimeMode(
      Interop.DataTypes.Agent.OcaRamperTimeMode timeMode)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_SetTimeMode((UInt16)sessionID, (UInt32)targetONo, (OcaRamperTimeMode)timeMode);
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetTimeMode(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetTimeMode((UInt16)sessionID, (UInt32)handle);
    }
    /// <summary>
    /// OcaTimeOfDay crosses the boundary as a 64-bit unsigned value.
    /// </summary>
    public Interop.DataTypes.Framework.OcaStatus SetStartTime(
      OcaTimeOfDay startTime)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_SetStartTime((UInt16)sessionID, (UInt32)targetONo, (UInt64)startTime);
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetStartTime(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetStartTime((UInt16)sessionID, (UInt32)handle);
    }
    /// <summary>
    /// OcaTimeInterval crosses as a 32-bit float, so values needing more precision are rounded.
    /// </summary>
    public Interop.DataTypes.Framework.OcaStatus SetDuration(
      OcaTimeInterval duration)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_SetDuration((UInt16)sessionID, (UInt32)targetONo, (float)duration);
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetDuration(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetDuration((UInt16)sessionID, (UInt32)handle);
    }
    public Interop.DataTypes.Framework.OcaStatus SetInterpolationLaw(
      Interop.DataTypes.Agent.OcaRamperInterpolationLaw law)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_SetInterpolationLaw((UInt16)sessionID, (UInt32)targetONo, (OcaRamperInterpolationLaw)law);
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetInterpolationLaw(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetInterpolationLaw((UInt16)sessionID, (UInt32)handle);
    }
    /// <summary>
    /// The goal crosses as a double, so its full precision is kept.
    /// </summary>
    public Interop.DataTypes.Framework.OcaStatus SetGoal(
      OcaFloat64 goal)
    {
      OcaSessionID sessionID = this.SessionID;
      OcaONo targetONo = this.TargetONo;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_SetGoal((UInt16)sessionID, (UInt32)targetONo, (double)goal);
    }
    public Interop.DataTypes.Framework.OcaStatus EndSetGoal(
      OcaUint32 handle)
    {
      OcaSessionID sessionID = this.SessionID;
      return (Interop.DataTypes.Framework.OcaStatus)OcaRamper_EndSetGoal((UInt16)sessionID, (UInt32)handle);
    }
  }
}
