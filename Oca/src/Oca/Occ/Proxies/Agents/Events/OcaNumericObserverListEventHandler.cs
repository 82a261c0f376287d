/*
 * Turns callbacks about a numeric observer list into .NET events. Code elsewhere in this assembly
 * calls an InternalOn* method with raw session, context and object-number values plus native
 * pointers. That method forwards to the matching protected On* method, which wraps each value in
 * its managed type, builds the event-argument object and invokes the subscribers with this handler
 * as the sender. Every property event also carries a change type, while the Observations event
 * carries a list of readings instead. The native handler pointer is kept in m_native, and disposal
 * destroys the native side through DestroyNativeEventHandler before the base class disposes.
 */
using System;
using System.Runtime.InteropServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Agents;

namespace Oca.Occ.Proxies.Agents.Events
{
  public partial class OcaNumericObserverListEventHandler : OcaAgentEventHandler
  {
    /// <summary>
    /// The event has two ways to fire: OnStateChanged, reached from the native callback path, and
    /// raise_StateChanged, which subclasses can call. Both invoke the subscribers synchronously on
    /// the calling thread.
    /// </summary>
    public event EventHandler<OcaNumericObserverListStateChangedEventArgs> StateChanged;
    #region protected void raise_StateChanged(object sender, OcaNumericObserverListStateChangedEventArgs e);
    /// <summary>
    /// SpecialName marks this member as specially named in metadata, in line with the raise_ naming
    /// used for event raise accessors. C# code still calls it as an ordinary protected method, with
    /// any sender and arguments it chooses.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_StateChanged(object sender, OcaNumericObserverListStateChangedEventArgs e)
    {
      // The delegate is copied to a local before the null check. If the last subscriber removes
      // itself on another thread between the check and the call, the snapshot is still invoked as
      // it was, and no NullReferenceException occurs.
      EventHandler<OcaNumericObserverListStateChangedEventArgs> handlers = StateChanged;
      if(handlers != null)
      {
        // Subscribers run in turn on the current thread. If one throws, the remaining subscribers
        // are skipped and the exception propagates to whoever called the raise method.
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListObservedPropertiesChangedEventArgs> ObservedPropertiesChanged;
    #region protected void raise_ObservedPropertiesChanged(object sender, OcaNumericObserverListObservedPropertiesChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern as raise_StateChanged, here for
    /// ObservedPropertiesChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_ObservedPropertiesChanged(object sender, OcaNumericObserverListObservedPropertiesChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListObservedPropertiesChangedEventArgs> handlers = ObservedPropertiesChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListThresholdChangedEventArgs> ThresholdChanged;
    #region protected void raise_ThresholdChanged(object sender, OcaNumericObserverListThresholdChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for ThresholdChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_ThresholdChanged(object sender, OcaNumericObserverListThresholdChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListThresholdChangedEventArgs> handlers = ThresholdChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListOperatorChangedEventArgs> OperatorChanged;
    #region protected void raise_OperatorChanged(object sender, OcaNumericObserverListOperatorChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for OperatorChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_OperatorChanged(object sender, OcaNumericObserverListOperatorChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListOperatorChangedEventArgs> handlers = OperatorChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListTwoWayChangedEventArgs> TwoWayChanged;
    #region protected void raise_TwoWayChanged(object sender, OcaNumericObserverListTwoWayChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for TwoWayChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_TwoWayChanged(object sender, OcaNumericObserverListTwoWayChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListTwoWayChangedEventArgs> handlers = TwoWayChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListHysteresisChangedEventArgs> HysteresisChanged;
    #region protected void raise_HysteresisChanged(object sender, OcaNumericObserverListHysteresisChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for HysteresisChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_HysteresisChanged(object sender, OcaNumericObserverListHysteresisChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListHysteresisChangedEventArgs> handlers = HysteresisChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListPeriodChangedEventArgs> PeriodChanged;
    #region protected void raise_PeriodChanged(object sender, OcaNumericObserverListPeriodChangedEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for PeriodChanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_PeriodChanged(object sender, OcaNumericObserverListPeriodChangedEventArgs e)
    {
      EventHandler<OcaNumericObserverListPeriodChangedEventArgs> handlers = PeriodChanged;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    public event EventHandler<OcaNumericObserverListObservationsEventArgs> Observations;
    #region protected void raise_Observations(object sender, OcaNumericObserverListObservationsEventArgs e);
    /// <summary>
    /// This method uses the same snapshot-then-invoke pattern, here for Observations.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    protected void raise_Observations(object sender, OcaNumericObserverListObservationsEventArgs e)
    {
      EventHandler<OcaNumericObserverListObservationsEventArgs> handlers = Observations;
      if(handlers != null)
      {
        handlers(sender, e);
      }
    }
    #endregion

    #region public unsafe static OcaEventID ObservationsEventID { get; }
    /// <summary>
    /// Each read asks the native host interface for the ID and casts the raw result to OcaEventID.
    /// Nothing is cached, so every access makes a fresh native call.
    /// </summary>
    public unsafe static Oca.Occ.DataTypes.Framework.OcaEventID ObservationsEventID { get { return (Oca.Occ.DataTypes.Framework.OcaEventID)global::OcaNative.OcaHostInterface.OcaNumericObserverListEventHandler_ObservationsEventID(); } }
    #endregion

    #region protected override unsafe global::OcaNative.OcaRoot* Native { get; }
    /// <summary>
    /// The stored native handler pointer is exposed as the common OcaRoot type that the base class
    /// works with. It is null for as long as m_native still holds its initial null.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native { get { return (global::OcaNative.OcaRoot*)m_native; } }
    #endregion

    #region protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType);
    protected unsafe void OnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType)
    {
      // Each raw argument is converted to its managed wrapper: sessionID becomes OcaSessionID, the
      // native context blob pointer goes through OcaBlob's explicit conversion, emitterONo becomes
      // OcaONo, and both enums become their managed counterparts. The args object is built even
      // when nobody is subscribed, so the conversions always run.
      OcaNumericObserverListStateChangedEventArgs args = new OcaNumericObserverListStateChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Agent.OcaObserverState)state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListStateChangedEventArgs> handlers = StateChanged;
      if(handlers != null)
      {
        // The sender is this event handler, not a proxy. The emitter's object number travels in
        // the arguments instead.
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnObservedPropertiesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativePropertyList* properties, OcaPropertyChangeType changeType);
    protected unsafe void OnObservedPropertiesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativePropertyList* properties, OcaPropertyChangeType changeType)
    {
      // NativePropertyListConverter turns the native property list into its managed form before
      // the args are built. The args object receives only the converted value, never the native
      // pointer.
      OcaNumericObserverListObservedPropertiesChangedEventArgs args = new OcaNumericObserverListObservedPropertiesChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, NativePropertyListConverter.ConvertNativeToManaged(properties), (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListObservedPropertiesChangedEventArgs> handlers = ObservedPropertiesChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType);
    protected unsafe void OnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType)
    {
      // The threshold arrives as a double and is wrapped as OcaFloat64 without any range check.
      OcaNumericObserverListThresholdChangedEventArgs args = new OcaNumericObserverListThresholdChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFloat64)threshold, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListThresholdChangedEventArgs> handlers = ThresholdChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType);
    protected unsafe void OnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType)
    {
      OcaNumericObserverListOperatorChangedEventArgs args = new OcaNumericObserverListOperatorChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (Oca.Occ.DataTypes.Agent.OcaRelationalOperator)oper, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListOperatorChangedEventArgs> handlers = OperatorChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType);
    /// <summary>
    /// MarshalAs U1 declares the boolean as one byte wherever this signature is marshalled from
    /// native code, instead of the four-byte default. The value is then wrapped as OcaBoolean.
    /// </summary>
    protected unsafe void OnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType)
    {
      OcaNumericObserverListTwoWayChangedEventArgs args = new OcaNumericObserverListTwoWayChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaBoolean)twoWay, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListTwoWayChangedEventArgs> handlers = TwoWayChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType);
    protected unsafe void OnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType)
    {
      // The hysteresis arrives as a double and is wrapped as OcaFloat64 without any range check.
      OcaNumericObserverListHysteresisChangedEventArgs args = new OcaNumericObserverListHysteresisChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaFloat64)hysteresis, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListHysteresisChangedEventArgs> handlers = HysteresisChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType);
    protected unsafe void OnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType)
    {
      // The period arrives as a single-precision float and becomes OcaTimeInterval. This is the
      // same type that the proxy's SetPeriod converts back to float before calling native code.
      OcaNumericObserverListPeriodChangedEventArgs args = new OcaNumericObserverListPeriodChangedEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, (OcaTimeInterval)period, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaNumericObserverListPeriodChangedEventArgs> handlers = PeriodChanged;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region protected unsafe void OnObservations(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeFloat64List* readings);
    protected unsafe void OnObservations(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeFloat64List* readings)
    {
      // Unlike the property events, observations carry no change type. NativeFloat64ListConverter
      // converts the native list of readings to managed form before the args are built.
      OcaNumericObserverListObservationsEventArgs args = new OcaNumericObserverListObservationsEventArgs((OcaSessionID)sessionID, (Oca.Occ.DataTypes.OcaBlob)context, (OcaONo)emitterONo, NativeFloat64ListConverter.ConvertNativeToManaged(readings));
      EventHandler<OcaNumericObserverListObservationsEventArgs> handlers = Observations;
      if(handlers != null)
      {
        handlers((object)this, args);
      }
    }
    #endregion

    #region internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType);
    /// <summary>
    /// These internal entry points let other code in this assembly reach the protected On* methods,
    /// which it cannot call directly. Each one forwards its arguments unchanged.
    /// </summary>
    internal unsafe void InternalOnStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaObserverState state, OcaPropertyChangeType changeType) { OnStateChanged(sessionID, context, emitterONo, state, changeType); }
    #endregion

    #region internal unsafe void InternalOnObservedPropertiesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativePropertyList* properties, OcaPropertyChangeType changeType);
    internal unsafe void InternalOnObservedPropertiesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativePropertyList* properties, OcaPropertyChangeType changeType) { OnObservedPropertiesChanged(sessionID, context, emitterONo, properties, changeType); }
    #endregion

    #region internal unsafe void InternalOnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType);
    internal unsafe void InternalOnThresholdChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double threshold, OcaPropertyChangeType changeType) { OnThresholdChanged(sessionID, context, emitterONo, threshold, changeType); }
    #endregion

    #region internal unsafe void InternalOnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType);
    internal unsafe void InternalOnOperatorChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaRelationalOperator oper, OcaPropertyChangeType changeType) { OnOperatorChanged(sessionID, context, emitterONo, oper, changeType); }
    #endregion

    #region internal unsafe void InternalOnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType);
    /// <summary>
    /// The single-byte boolean declaration is repeated here so the forwarded value is marshalled
    /// the same way as in OnTwoWayChanged.
    /// </summary>
    internal unsafe void InternalOnTwoWayChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool twoWay, OcaPropertyChangeType changeType) { OnTwoWayChanged(sessionID, context, emitterONo, twoWay, changeType); }
    #endregion

    #region internal unsafe void InternalOnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType);
    internal unsafe void InternalOnHysteresisChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, double hysteresis, OcaPropertyChangeType changeType) { OnHysteresisChanged(sessionID, context, emitterONo, hysteresis, changeType); }
    #endregion

    #region internal unsafe void InternalOnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType);
    internal unsafe void InternalOnPeriodChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float period, OcaPropertyChangeType changeType) { OnPeriodChanged(sessionID, context, emitterONo, period, changeType); }
    #endregion

    #region internal unsafe void InternalOnObservations(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeFloat64List* readings);
    /// <summary>
    /// This entry point forwards only four arguments, because observation callbacks have no change
    /// type.
    /// </summary>
    internal unsafe void InternalOnObservations(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.NativeFloat64List* readings) { OnObservations(sessionID, context, emitterONo, readings); }
    #endregion

    /// <summary>
    /// When disposing is true, teardown goes through InternalDispose, so the native handler is destroyed
    /// at most once. When disposing is false, DestroyNativeEventHandler is called directly. On both paths
    /// the finally block runs base.Dispose even if the teardown throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // For example, if Dispose(true) is called twice, the first call destroys the native handler
      // and sets m_bDisposed. The second call skips DestroyNativeEventHandler but still runs
      // base.Dispose(true).
      if(disposing)
      {
        try
        {
          InternalDispose();
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
      else
      {
        try
        {
          DestroyNativeEventHandler();
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
    }

    /// <summary>
    /// The native handler is destroyed only while m_bDisposed is false, so repeated calls do
    /// nothing beyond setting the flag again. The flag is set after the destroy call and outside
    /// any try, so if DestroyNativeEventHandler throws, the flag stays false and a later call tries
    /// the teardown again.
    /// </summary>
    private void InternalDispose()
    {
      if(!m_bDisposed)
      {
        DestroyNativeEventHandler();
      }
      m_bDisposed = true;
    }


    /// <summary>
    /// This flag guards InternalDispose, so along the disposing path the native handler is torn
    /// down at most once.
    /// </summary>
    private bool m_bDisposed = false;

    /// <summary>
    /// Pointer to the native event-handler object, exposed through the Native property as OcaRoot*.
    /// It starts out null.
    /// </summary>
    private unsafe global::OcaNative.OcaNumericObserverListProxy.EventHandler* m_native = null;
  }
}
