/*
 * Event-argument classes for numeric observer property changes. Each class passes the session ID,
 * context blob, emitter object number and change type to PropertyChangedEventArgs. It keeps one
 * further event-specific value in a private field, exposed through a read-only property. The
 * constructors are internal, so only code in this assembly can create these arguments, and none of
 * them checks the value it receives.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
  /// <summary>
  /// This class carries the observer state reported together with a state-change event.
  /// </summary>
  public class OcaNumericObserverStateChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaObserverState State { get; }
    public Oca.Occ.DataTypes.Agent.OcaObserverState State { get { return m_state; } }
    #endregion

    #region internal OcaNumericObserverStateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaObserverState state, OcaPropertyChangeType changeType);
    /// <summary>
    /// The constructor hands sessionID, context, emitterONo and changeType to the base class
    /// unchanged and stores only the state here.
    /// </summary>
    internal OcaNumericObserverStateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Agent.OcaObserverState state, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_state = state;
    }
    #endregion

    #region Private member variables
    private Oca.Occ.DataTypes.Agent.OcaObserverState m_state;
    #endregion
  }
  /// <summary>
  /// This class carries the property that the observer now watches, alongside the common change
  /// data.
  /// </summary>
  public class OcaNumericObserverObservedPropertyChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaProperty ObservedProperty { get; }
    /// <summary>
    /// Returns null whenever the constructor was given null, because the constructor stores the
    /// property without a check.
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaProperty ObservedProperty { get { return m_observedProperty; } }
    #endregion

    #region internal OcaNumericObserverObservedPropertyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaProperty property, OcaPropertyChangeType changeType);
    internal OcaNumericObserverObservedPropertyChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Framework.OcaProperty property, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_observedProperty = property;
    }
    #endregion

    #region Private member variables
    private Oca.Occ.DataTypes.Framework.OcaProperty m_observedProperty = null;
    #endregion
  }
  /// <summary>
  /// This class carries the threshold as an OcaFloat64, exactly as the constructor received it.
  /// </summary>
  public class OcaNumericObserverThresholdChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaFloat64 Threshold { get; }
    public OcaFloat64 Threshold { get { return m_threshold; } }
    #endregion

    #region internal OcaNumericObserverThresholdChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat64 threshold, OcaPropertyChangeType changeType);
    internal OcaNumericObserverThresholdChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFloat64 threshold, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_threshold = threshold;
    }
    #endregion

    #region Private member variables
    private OcaFloat64 m_threshold;
    #endregion
  }
  /// <summary>
  /// This class carries the relational operator reported with the change, stored unchanged.
  /// </summary>
  public class OcaNumericObserverOperatorChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaRelationalOperator Operator { get; }
    public Oca.Occ.DataTypes.Agent.OcaRelationalOperator Operator { get { return m_oper; } }
    #endregion

    #region internal OcaNumericObserverOperatorChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType);
    internal OcaNumericObserverOperatorChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Agent.OcaRelationalOperator oper, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_oper = oper;
    }
    #endregion

    #region Private member variables
    private Oca.Occ.DataTypes.Agent.OcaRelationalOperator m_oper;
    #endregion
  }
  /// <summary>
  /// This class carries the two-way setting as an OcaBoolean, stored unchanged.
  /// </summary>
  public class OcaNumericObserverTwoWayChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaBoolean TwoWay { get; }
    public OcaBoolean TwoWay { get { return m_twoWay; } }
    #endregion

    #region internal OcaNumericObserverTwoWayChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaBoolean twoWay, OcaPropertyChangeType changeType);
    internal OcaNumericObserverTwoWayChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean twoWay, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_twoWay = twoWay;
    }
    #endregion

    #region Private member variables
    private OcaBoolean m_twoWay;
    #endregion
  }
  /// <summary>
  /// This class carries the hysteresis as an OcaFloat64, exactly as the constructor received it.
  /// </summary>
  public class OcaNumericObserverHysteresisChangedEventArgs : PropertyChangedEventArgs
  {
    #region public OcaFloat64 Hysteresis { get; }
    public OcaFloat64 Hysteresis { get { return m_hysteresis; } }
    #endregion

    #region internal OcaNumericObserverHysteresisChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat64 hysteresis, OcaPropertyChangeType changeType);
    internal OcaNumericObserverHysteresisChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFloat64 hysteresis, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
    {
      m_hysteresis = hysteresis;
    }
    #endregion

    #region Private member variables
    private OcaFloat64 m_hysteresis;
    #endregion
  }
}
