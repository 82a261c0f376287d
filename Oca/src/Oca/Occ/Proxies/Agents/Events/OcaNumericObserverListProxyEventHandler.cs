using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Agents.Events
{
#region Event Argument classes

/// <summary>
/// Event arguments class, delivered with stateChanged event.
/// </summary>
public class OcaNumericObserverListStateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// Every argument type here has an internal constructor, so only this assembly creates them and
    /// subscribers only read.
    /// </summary>
    Oca.Occ.DataTypes.Agent.OcaObserverState m_state;
    /// <summary>
    /// Property class
    /// </summary>
    public Oca.Occ.DataTypes.Agent.OcaObserverState State
    {
        get { return m_state; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListStateChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            Oca.Occ.DataTypes.Agent.OcaObserverState state,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_state = state;
    }
}

/// <summary>
/// Event arguments class, delivered with observedPropertiesChanged event.
/// </summary>
public class OcaNumericObserverListObservedPropertiesChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// ReadOnlyCollection blocks changes through this reference but still reflects changes made to
    /// the list it wraps.
    /// </summary>
    ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty> m_observedProperties;
    /// <summary>
    /// Property class
    /// </summary>
    public ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty> ObservedProperties
    {
        // Returns the stored reference, so every subscriber sees the same collection instance.
        get { return m_observedProperties; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListObservedPropertiesChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaProperty> properties,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_observedProperties = properties;
    }
}

/// <summary>
/// Event arguments class, delivered with thresholdChanged event.
/// </summary>
public class OcaNumericObserverListThresholdChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    OcaFloat64 m_threshold;
    /// <summary>
    /// Property class
    /// </summary>
    public OcaFloat64 Threshold
    {
        get { return m_threshold; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListThresholdChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaFloat64 threshold,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_threshold = threshold;
    }
}

/// <summary>
/// Event arguments class, delivered with operatorChanged event.
/// </summary>
public class OcaNumericObserverListOperatorChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// The operator is stored as passed in with no range check, so values outside the defined
    /// members can reach subscribers.
    /// </summary>
    Oca.Occ.DataTypes.Agent.OcaRelationalOperator m_oper;
    /// <summary>
    /// Property class
    /// </summary>
    public Oca.Occ.DataTypes.Agent.OcaRelationalOperator Operator
    {
        get { return m_oper; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListOperatorChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            Oca.Occ.DataTypes.Agent.OcaRelationalOperator oper,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_oper = oper;
    }
}

/// <summary>
/// Event arguments class, delivered with twoWayChanged event.
/// </summary>
public class OcaNumericObserverListTwoWayChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// Stored as received; no conversion to bool happens here.
    /// </summary>
    OcaBoolean m_twoWay;
    /// <summary>
    /// Property class
    /// </summary>
    public OcaBoolean TwoWay
    {
        get { return m_twoWay; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListTwoWayChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaBoolean twoWay,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_twoWay = twoWay;
    }
}

/// <summary>
/// Event arguments class, delivered with hysteresisChanged event.
/// </summary>
public class OcaNumericObserverListHysteresisChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    OcaFloat64 m_hysteresis;
    /// <summary>
    /// Property class
    /// </summary>
    public OcaFloat64 Hysteresis
    {
        get { return m_hysteresis; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListHysteresisChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaFloat64 hysteresis,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_hysteresis = hysteresis;
    }
}

/// <summary>
/// Event arguments class, delivered with periodChanged event.
/// </summary>
public class OcaNumericObserverListPeriodChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// SetPeriod narrows this type to a float on the way out, so compare periods with a tolerance
    /// rather than exact equality.
    /// </summary>
    OcaTimeInterval m_period;
    /// <summary>
    /// Property class
    /// </summary>
    public OcaTimeInterval Period
    {
        get { return m_period; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListPeriodChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaTimeInterval period,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_period = period;
    }
}

/// <summary>
/// Event arguments class, delivered with observations event.
/// </summary>
public class OcaNumericObserverListObservationsEventArgs : Oca.Occ.Proxies.Events.OcaEventArgs
{
    /// <summary>
    /// This class derives from OcaEventArgs rather than PropertyChangedEventArgs, so observations
    /// carry no change type.
    /// </summary>
    ReadOnlyCollection<OcaFloat64> m_readings;
    /// <summary>
    /// Property class
    /// </summary>
    public ReadOnlyCollection<OcaFloat64> Readings
    {
        // A read-only view; subscribers cannot add or remove readings through it.
        get { return m_readings; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaNumericObserverListObservationsEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            ReadOnlyCollection<OcaFloat64> readings)
                : base(
                    sessionID, context, emitterONo)
    {
        // The reference is stored as given; a null collection reaches subscribers as null.
        m_readings = readings;
    }
}

#endregion
}
