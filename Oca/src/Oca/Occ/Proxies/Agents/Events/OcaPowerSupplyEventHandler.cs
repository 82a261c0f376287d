/*
 * Exposes four power-supply property-change events (state, charging, load fraction, storage
 * fraction) on a managed agent event handler, and turns raw callbacks from native code into those
 * events. Each event has its own delegate field, and its add and remove accessors are serialized.
 * The On… wrappers convert native session, context, emitter and value arguments into managed OCA
 * types, build the matching event-args object and invoke a snapshot of the delegate with this
 * handler as sender. The Internal… wrappers forward unchanged to the On… wrappers, and explicit
 * disposal releases native resources only once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using Oca.Occ.Proxies.Events;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Agents.Events;


namespace Oca.Occ.Proxies.Agents.Events
{
  #region Event-handler class

  public partial class OcaPowerSupplyEventHandler : OcaAgentEventHandler
  {
    /// <summary>
    /// Backing delegate for StateChanged; it is null while nothing is subscribed and is read by
    /// both raise_StateChanged and OnStateChanged.
    /// </summary>
    private EventHandler<OcaPowerSupplyStateChangedEventArgs> m_stateChanged;

    public event EventHandler<OcaPowerSupplyStateChangedEventArgs> StateChanged
    {
      // Synchronized makes the accessor lock on this instance, so a concurrent += and -= on the
      // backing field cannot lose a subscription; every event below repeats this pattern.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_stateChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_stateChanged -= value;
      }
    }

    /// <summary>
    /// Lets derived code raise StateChanged with a sender and arguments it chooses, unlike
    /// OnStateChanged, which builds the arguments from native values and always passes this.
    /// </summary>
    protected void raise_StateChanged(object sender, OcaPowerSupplyStateChangedEventArgs e)
    {
      // Copy event to temporary variable before invoking to deal with the race condition
      // that could occur if a handler is removed during the execution of the following statement.
      // See http://www.codeproject.com/KB/cs/csnetdelegates2.aspx for details.
      EventHandler<OcaPowerSupplyStateChangedEventArgs> eh = m_stateChanged;
      // With no subscriber the snapshot is null and nothing happens.
      if (null != eh) eh(sender, e);
    }

    /// <summary>
    /// Backing delegate for ChargingChanged, null when empty, read by raise_ChargingChanged and
    /// OnChargingChanged.
    /// </summary>
    private EventHandler<OcaPowerSupplyChargingChangedEventArgs> m_chargingChanged;

    public event EventHandler<OcaPowerSupplyChargingChangedEventArgs> ChargingChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_chargingChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_chargingChanged -= value;
      }
    }

    /// <summary>
    /// Same snapshot-then-invoke pattern as raise_StateChanged, applied to ChargingChanged with the
    /// caller's sender.
    /// </summary>
    protected void raise_ChargingChanged(object sender, OcaPowerSupplyChargingChangedEventArgs e)
    {
      // Copy event to temporary variable before invoking to deal with the race condition
      // that could occur if a handler is removed during the execution of the following statement.
      // See http://www.codeproject.com/KB/cs/csnetdelegates2.aspx for details.
      EventHandler<OcaPowerSupplyChargingChangedEventArgs> eh = m_chargingChanged;
      if (null != eh) eh(sender, e);
    }

    /// <summary>
    /// Backing delegate for LoadFractionChanged, fed by OnLoadFractionAvailableChanged.
    /// </summary>
    private EventHandler<OcaPowerSupplyLoadFractionChangedEventArgs> m_loadFractionChanged;

    public event EventHandler<OcaPowerSupplyLoadFractionChangedEventArgs> LoadFractionChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_loadFractionChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_loadFractionChanged -= value;
      }
    }

    protected void raise_LoadFractionChanged(object sender, OcaPowerSupplyLoadFractionChangedEventArgs e)
    {
      // Copy event to temporary variable before invoking to deal with the race condition
      // that could occur if a handler is removed during the execution of the following statement.
      // See http://www.codeproject.com/KB/cs/csnetdelegates2.aspx for details.
      EventHandler<OcaPowerSupplyLoadFractionChangedEventArgs> eh = m_loadFractionChanged;
      if (null != eh) eh(sender, e);
    }

    /// <summary>
    /// Backing delegate for StorageFractionChanged, fed by OnStorageFractionAvailableChanged.
    /// </summary>
    private EventHandler<OcaPowerSupplyStorageFractionChangedEventArgs> m_storageFractionChanged;

    public event EventHandler<OcaPowerSupplyStorageFractionChangedEventArgs> StorageFractionChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_storageFractionChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_storageFractionChanged -= value;
      }
    }

    protected void raise_StorageFractionChanged(object sender, OcaPowerSupplyStorageFractionChangedEventArgs e)
    {
      // Copy event to temporary variable before invoking to deal with the race condition
      // that could occur if a handler is removed during the execution of the following statement.
      // See http://www.codeproject.com/KB/cs/csnetdelegates2.aspx for details.
      EventHandler<OcaPowerSupplyStorageFractionChangedEventArgs> eh = m_storageFractionChanged;
      if (null != eh) eh(sender, e);
    }

    #region Construction & Destruction
    /// <summary>
    /// Gives the base class the native event-handler pointer typed as OcaRoot; the cast
    /// reinterprets the address in m_native without any check.
    /// </summary>
    unsafe protected override global::OcaNative.OcaRoot* Native
    {
      get { return (global::OcaNative.OcaRoot*) m_native; }
    }

    /// <summary>
    /// Set after the first explicit dispose so that a repeated Dispose(true) does not release
    /// native resources again.
    /// </summary>
    private bool m_bDisposed = false;

    /// <summary>
    /// disposing true runs the managed path; false, from the finalizer, runs only the native
    /// release because other managed objects may already be collected. In both branches finally
    /// passes the same flag to base.Dispose even if the release throws.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(
      [MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // disposing is true for an explicit Dispose and false when called from the finalizer.
      if (disposing)
      {
        try
        {
          // Release any managed resources used by this instance.
          // Also release unmanaged resources used by this instance.
          ReleaseManagedResources();
        }
        finally { base.Dispose(true); }
      }
      else
      {
        try
        {
          // Release unmanaged resources when finalizer is called. This object is
          // being garbage collected. Do not access any managed members (other objects)
          // or call methods on them as they could already have been garbage collected.
          ReleaseNativeResources();
        }
        finally { base.Dispose(false); }
      }
    }



    /// <summary>
    /// First call finds m_bDisposed false, releases native resources and sets the flag; a later
    /// explicit Dispose finds it true and skips the release.
    /// </summary>
    private void ReleaseManagedResources()
    {
      // Keep track to avoid execution in finalizer.
      if (!m_bDisposed) ReleaseNativeResources();

      // Record that we have released the native resources
      m_bDisposed = true;
    }
    #endregion
    #region Unmanaged event wrapper methods
    /// <summary>
    /// Target of the native state-change callback: converts the 16-bit session ID, blob pointer,
    /// 32-bit emitter object number, state and change type into managed OCA types, then raises
    /// StateChanged with this as sender if anyone is subscribed.
    /// </summary>
    unsafe protected void OnStateChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      OcaPowerSupplyState state,
      OcaPropertyChangeType changeType)
    {
      OcaSessionID castSessionID = (OcaSessionID)sessionID;
      // The native blob pointer becomes the managed OcaBlob carried by the event args, through an
      // explicit conversion.
      Oca.Occ.DataTypes.OcaBlob castContext = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo castEmitterONo = (OcaONo)emitterONo;
      Oca.Occ.DataTypes.Management.OcaPowerSupplyState castStateValue = (Oca.Occ.DataTypes.Management.OcaPowerSupplyState)state;
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType castPropertyChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;

      // Reading the field once means a handler removed concurrently cannot make it null between
      // the check and the call.
      EventHandler<OcaPowerSupplyStateChangedEventArgs> eh =
        m_stateChanged;
      if (null != eh)
        eh(this, new OcaPowerSupplyStateChangedEventArgs(
          castSessionID, castContext, castEmitterONo, castStateValue, castPropertyChangeType));
    }
    /// <summary>
    /// Same conversion path for the charging flag: the native one-byte boolean becomes an
    /// OcaBoolean before ChargingChanged is raised.
    /// </summary>
    unsafe protected void OnChargingChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      [MarshalAs(UnmanagedType.U1)] System.Boolean charging,
      OcaPropertyChangeType changeType)
    {
      OcaSessionID castSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob castContext = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo castEmitterONo = (OcaONo)emitterONo;
      Oca.Occ.DataTypes.OcaBoolean castChargingValue = (Oca.Occ.DataTypes.OcaBoolean)charging;
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType castPropertyChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;

      EventHandler<OcaPowerSupplyChargingChangedEventArgs> eh =
        m_chargingChanged;
      if (null != eh)
        eh(this, new OcaPowerSupplyChargingChangedEventArgs(
          castSessionID, castContext, castEmitterONo, castChargingValue, castPropertyChangeType));
    }
    /// <summary>
    /// Raises LoadFractionChanged, wrapping the native 32-bit float fraction as OcaFloat32.
    /// </summary>
    unsafe protected void OnLoadFractionAvailableChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      float fraction,
      OcaPropertyChangeType changeType)
    {
      OcaSessionID castSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob castContext = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo castEmitterONo = (OcaONo)emitterONo;
      Oca.Occ.DataTypes.OcaFloat32 castFractionValue = (Oca.Occ.DataTypes.OcaFloat32)fraction;
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType castPropertyChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;

      EventHandler<OcaPowerSupplyLoadFractionChangedEventArgs> eh =
        m_loadFractionChanged;
      if (null != eh)
        eh(this, new OcaPowerSupplyLoadFractionChangedEventArgs(
          castSessionID, castContext, castEmitterONo, castFractionValue, castPropertyChangeType));
    }
    /// <summary>
    /// Raises StorageFractionChanged, converting the float fraction to OcaFloat32 the same way as
    /// the load-fraction wrapper.
    /// </summary>
    unsafe protected void OnStorageFractionAvailableChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      float fraction,
      OcaPropertyChangeType changeType)
    {
      OcaSessionID castSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob castContext = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo castEmitterONo = (OcaONo)emitterONo;
      Oca.Occ.DataTypes.OcaFloat32 castFractionValue = (Oca.Occ.DataTypes.OcaFloat32)fraction;
      Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType castPropertyChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;

      EventHandler<OcaPowerSupplyStorageFractionChangedEventArgs> eh =
        m_storageFractionChanged;
      if (null != eh)
        eh(this, new OcaPowerSupplyStorageFractionChangedEventArgs(
          castSessionID, castContext, castEmitterONo, castFractionValue, castPropertyChangeType));
    }
    #endregion Unmanaged event wrapper methods
    #region Internal event wrapper methods (for use with unit tests)
    /// <summary>
    /// Pass-through so code inside this assembly can drive the protected OnStateChanged with
    /// native-shaped arguments, as if the callback had arrived.
    /// </summary>
    unsafe internal void InternalOnStateChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      OcaPowerSupplyState state,
      OcaPropertyChangeType changeType)
    {
      OnStateChanged(sessionID, context, emitterONo, state, changeType);
    }
    /// <summary>
    /// Forwards unchanged to OnChargingChanged.
    /// </summary>
    unsafe internal void InternalOnChargingChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      [MarshalAs(UnmanagedType.U1)] System.Boolean charging,
      OcaPropertyChangeType changeType)
    {
      OnChargingChanged(sessionID, context, emitterONo, charging, changeType);
    }
    /// <summary>
    /// Forwards unchanged to OnLoadFractionAvailableChanged, which raises LoadFractionChanged.
    /// </summary>
    unsafe internal void InternalOnLoadFractionAvailableChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      float fraction,
      OcaPropertyChangeType changeType)
    {
      OnLoadFractionAvailableChanged(sessionID, context, emitterONo, fraction, changeType);
    }
    /// <summary>
    /// Forwards unchanged to OnStorageFractionAvailableChanged, which raises
    /// StorageFractionChanged.
    /// </summary>
    unsafe internal void InternalOnStorageFractionAvailableChanged(
      [MarshalAs(UnmanagedType.U2)] UInt16 sessionID,
      global::OcaNative.OcaBlob* context,
      [MarshalAs(UnmanagedType.U4)] UInt32 emitterONo,
      float fraction,
      OcaPropertyChangeType changeType)
    {
      OnStorageFractionAvailableChanged(sessionID, context, emitterONo, fraction, changeType);
    }
    #endregion Internal event wrapper methods
    #region Field declarations
    /// <summary>
    /// Pointer to the native power-supply proxy event handler; Native hands it to the base class
    /// reinterpreted as OcaRoot.
    /// </summary>
    unsafe private global::OcaNative.OcaPowerSupplyProxy.EventHandler* m_native;
    #endregion Field declarations
  }

  #endregion
}
