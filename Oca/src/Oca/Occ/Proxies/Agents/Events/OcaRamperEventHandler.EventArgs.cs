/*
 * Defines the argument types for ramper events. Each property-change class passes the session ID,
 * context blob, emitter object number and change type to PropertyChangedEventArgs and keeps one
 * extra read-only value: state, ramped property, time mode, start time, duration, interpolation
 * law or goal. The ramp-end class instead derives from OcaEventArgs, takes no change type and
 * carries a completion flag. Constructors are internal, so only code in this assembly creates
 * these objects, and subscribers can only read them.
 */
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;


namespace Oca.Occ.Proxies.Agents.Events
{
  public class OcaRamperStateChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// Only the constructor assigns this field, so the value a handler reads stays as it was when
    /// the args were built.
    /// </summary>
    Oca.Occ.DataTypes.Agent.OcaRamperState m_state;
    public Oca.Occ.DataTypes.Agent.OcaRamperState State { get { return m_state; } }

    internal OcaRamperStateChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      Oca.Occ.DataTypes.Agent.OcaRamperState state,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_state = state;
    }
  }


  public class OcaRamperRampedPropertyChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// The constructor stores its property argument here as the same reference.
    /// </summary>
    Oca.Occ.DataTypes.Framework.OcaProperty m_rampedProperty;
    public Oca.Occ.DataTypes.Framework.OcaProperty RampedProperty { get { return m_rampedProperty; } }

    internal OcaRamperRampedPropertyChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      Oca.Occ.DataTypes.Framework.OcaProperty property,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_rampedProperty = property;
    }
  }


  public class OcaRamperTimeModeChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// Time mode reported with the change, exposed read-only through TimeMode.
    /// </summary>
    Oca.Occ.DataTypes.Agent.OcaRamperTimeMode m_timeMode;
    public Oca.Occ.DataTypes.Agent.OcaRamperTimeMode TimeMode { get { return m_timeMode; } }

    internal OcaRamperTimeModeChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      Oca.Occ.DataTypes.Agent.OcaRamperTimeMode timeMode,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_timeMode = timeMode;
    }
  }


  public class OcaRamperStartTimeChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// Start time carried as the OcaTimeOfDay passed to the constructor.
    /// </summary>
    OcaTimeOfDay m_startTime;
    public OcaTimeOfDay StartTime { get { return m_startTime; } }

    internal OcaRamperStartTimeChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      OcaTimeOfDay startTime,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_startTime = startTime;
    }
  }


  public class OcaRamperDurationChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// Duration carried as the OcaTimeInterval passed to the constructor.
    /// </summary>
    OcaTimeInterval m_duration;
    public OcaTimeInterval Duration { get { return m_duration; } }

    internal OcaRamperDurationChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      OcaTimeInterval duration,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_duration = duration;
    }
  }


  public class OcaRamperInterpolationLawChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// Interpolation law; the constructor parameter is named law but is stored here.
    /// </summary>
    Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw m_interpolationLaw;
    public Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw InterpolationLaw { get { return m_interpolationLaw; } }

    internal OcaRamperInterpolationLawChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw law,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_interpolationLaw = law;
    }
  }


  public class OcaRamperGoalChangedEventArgs : PropertyChangedEventArgs
  {
    /// <summary>
    /// New goal value as an OcaFloat64, matching the type SetGoal on the proxy accepts.
    /// </summary>
    OcaFloat64 m_goal;
    public OcaFloat64 Goal { get { return m_goal; } }

    internal OcaRamperGoalChangedEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      OcaFloat64 goal,
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
      : base (sessionID, context, emitterONo, changeType)
    {
      m_goal = goal;
    }
  }


  /// <summary>
  /// Unlike the classes above, this derives from OcaEventArgs and its constructor takes no change
  /// type, since it reports the end of a ramp rather than a property change.
  /// </summary>
  public class OcaRamperRampEndEventArgs : OcaEventArgs
  {
    /// <summary>
    /// Completion flag from the emitter, kept as an OcaBoolean rather than a bool.
    /// </summary>
    OcaBoolean m_complete;
    public OcaBoolean Complete { get { return m_complete; } }

    internal OcaRamperRampEndEventArgs(
      OcaSessionID sessionID,
      Oca.Occ.DataTypes.OcaBlob context,
      OcaONo emitterONo,
      OcaBoolean complete)
      : base (sessionID, context, emitterONo)
    {
      m_complete = complete;
    }
  }
}
