/*
 * Turns native power manager notifications into managed .NET events. Each of five notifications
 * arrives through an internal entry point taking the raw native arguments, which forwards to a
 * protected On method. That method converts the session ID, context blob, emitter object number
 * and payload into managed types, packs them into an event-args object and raises the matching
 * event with this handler as sender. The raise_ methods let subclasses raise the same events with
 * their own sender and arguments. Disposal releases the native handler at most once and always
 * hands on to the base class afterward.
 */
using Oca;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Managers.Events
{
  public partial class OcaPowerManagerEventHandler : OcaManagerEventHandler
  {
    /// <summary>
    /// Set by DisposeManaged, so an explicit dispose releases the native handler only once.
    /// </summary>
    private bool m_bDisposed = false;

    /// <summary>
    /// Native handler object for this proxy, exposed to the base class as a root pointer through
    /// Native.
    /// </summary>
    private unsafe global::OcaNative.OcaPowerManagerProxy.EventHandler* m_native = null;
    protected override unsafe global::OcaNative.OcaRoot* Native
    {
      get { return (global::OcaNative.OcaRoot*)(m_native); }
    }

    #region StateChanged
    #region EventHandlers
    public event EventHandler<OcaPowerManagerStateChangedEventArgs> StateChanged;
    /// <summary>
    /// Copies the delegate to a local before the null check, so a subscriber removed between the
    /// check and the call cannot cause a null invocation.
    /// </summary>
    protected void raise_StateChanged(object sender, OcaPowerManagerStateChangedEventArgs e)
    {
      EventHandler<OcaPowerManagerStateChangedEventArgs> handler = StateChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }
    #endregion EventHandlers

    /// <summary>
    /// Converts each raw argument to its managed counterpart before any subscriber runs, so
    /// handlers see only managed types. The sender is always this handler.
    /// </summary>
    protected unsafe void OnStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaPowerState state, OcaPropertyChangeType changeType)
    {
      OcaSessionID tmpSessionID = (OcaSessionID)sessionID;
      // Wraps the native context pointer in a managed blob through the explicit conversion.
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo tmpEmitterONo;
      tmpEmitterONo = (OcaONo)emitterONo;
      OcaPowerManagerStateChangedEventArgs args = new OcaPowerManagerStateChangedEventArgs
        (tmpSessionID, blob, tmpEmitterONo, (Oca.Occ.DataTypes.Management.OcaPowerState)state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      // Same local-copy pattern as raise_StateChanged. With no subscribers, the converted
      // arguments are built and then dropped.
      EventHandler<OcaPowerManagerStateChangedEventArgs> handler = StateChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    /// <summary>
    /// Internal entry point for callers in this assembly. It forwards unchanged to the protected
    /// method so subclasses can override the handling.
    /// </summary>
    internal unsafe void InternalOnStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaPowerState state, OcaPropertyChangeType changeType)
    {
      OnStateChanged(sessionID, context, emitterONo, state, changeType);
    }
    #endregion StateChanged

    #region PowerSuppliesChanged
    #region EventHandlers
    public event EventHandler<OcaPowerManagerPowerSuppliesChangedEventArgs> PowerSuppliesChanged;
    protected void raise_PowerSuppliesChanged(object sender, OcaPowerManagerPowerSuppliesChangedEventArgs e)
    {
      EventHandler<OcaPowerManagerPowerSuppliesChangedEventArgs> handler = PowerSuppliesChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }
    #endregion EventHandlers

    /// <summary>
    /// Same flow as OnStateChanged, except the payload is a native list of power supply object
    /// numbers.
    /// </summary>
    protected unsafe void OnPowerSuppliesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPowerManagerProxyONoList* psuList, OcaPropertyChangeType changeType)
    {
      OcaSessionID tmpSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo tmpEmitterONo;
      tmpEmitterONo = (OcaONo)emitterONo;
      // The native list pointer is reinterpreted as a generic object-number list and turned into a
      // read-only managed collection, so subscribers cannot change it.
      ReadOnlyCollection<OcaONo> psuReadOnlyCollection = ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)psuList);
      OcaPowerManagerPowerSuppliesChangedEventArgs args = new OcaPowerManagerPowerSuppliesChangedEventArgs
        (tmpSessionID, blob, tmpEmitterONo, psuReadOnlyCollection, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaPowerManagerPowerSuppliesChangedEventArgs> handler = PowerSuppliesChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    /// <summary>
    /// Forwards to the protected handler, keeping the native list pointer as received.
    /// </summary>
    internal unsafe void InternalOnPowerSuppliesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPowerManagerProxyONoList* psuList, OcaPropertyChangeType changeType)
    {
      OnPowerSuppliesChanged(sessionID, context, emitterONo, psuList, changeType);
    }
    #endregion PowerSuppliesChanged

    #region ActivePowerSuppliesChanged
    #region EventHandlers
    public event EventHandler<OcaPowerManagerActivePowerSuppliesChangedEventArgs> ActivePowerSuppliesChanged;
    protected void raise_ActivePowerSuppliesChanged(object sender, OcaPowerManagerActivePowerSuppliesChangedEventArgs e)
    {
      EventHandler<OcaPowerManagerActivePowerSuppliesChangedEventArgs> handler = ActivePowerSuppliesChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }
    #endregion EventHandlers

    /// <summary>
    /// Shares the conversion path of OnPowerSuppliesChanged but raises ActivePowerSuppliesChanged
    /// with its own args type.
    /// </summary>
    protected unsafe void OnActivePowerSuppliesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPowerManagerProxyONoList* psuList, OcaPropertyChangeType changeType)
    {
      OcaSessionID tmpSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo tmpEmitterONo;
      tmpEmitterONo = (OcaONo)emitterONo;
      ReadOnlyCollection<OcaONo> psuReadOnlyCollection = ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)psuList);
      OcaPowerManagerActivePowerSuppliesChangedEventArgs args = new OcaPowerManagerActivePowerSuppliesChangedEventArgs
        (tmpSessionID, blob, tmpEmitterONo, psuReadOnlyCollection, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaPowerManagerActivePowerSuppliesChangedEventArgs> handler = ActivePowerSuppliesChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    /// <summary>
    /// Internal forwarder for the active power supply list notification.
    /// </summary>
    internal unsafe void InternalOnActivePowerSuppliesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaPowerManagerProxyONoList* psuList, OcaPropertyChangeType changeType)
    {
      OnActivePowerSuppliesChanged(sessionID, context, emitterONo, psuList, changeType);
    }
    #endregion ActivePowerSuppliesChanged

    #region AutoStateChanged
    #region EventHandlers
    public event EventHandler<OcaPowerManagerAutoStateChangedEventArgs> AutoStateChanged;
    protected void raise_AutoStateChanged(object sender, OcaPowerManagerAutoStateChangedEventArgs e)
    {
      EventHandler<OcaPowerManagerAutoStateChangedEventArgs> handler = AutoStateChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }
    #endregion EventHandlers

    /// <summary>
    /// The autoState flag is marshaled as a one-byte boolean to match the native callback
    /// signature.
    /// </summary>
    protected unsafe void OnAutoStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] Boolean autoState, OcaPropertyChangeType changeType)
    {
      OcaSessionID tmpSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo tmpEmitterONo;
      tmpEmitterONo = (OcaONo)emitterONo;
      OcaBoolean tmpAutoState;
      // Wraps the plain bool in OcaBoolean before it goes into the event args.
      tmpAutoState = (OcaBoolean)autoState;
      OcaPowerManagerAutoStateChangedEventArgs args = new OcaPowerManagerAutoStateChangedEventArgs
        (tmpSessionID, blob, tmpEmitterONo, tmpAutoState, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaPowerManagerAutoStateChangedEventArgs> handler = AutoStateChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    /// <summary>
    /// Keeps the same one-byte marshaling as the protected method it calls.
    /// </summary>
    internal unsafe void InternalOnAutoStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] Boolean autoState, OcaPropertyChangeType changeType)
    {
      OnAutoStateChanged(sessionID, context, emitterONo, autoState, changeType);
    }
    #endregion AutoStateChanged

    #region TargetStateChanged
    #region EventHandlers
    public event EventHandler<OcaPowerManagerTargetStateChangedEventArgs> TargetStateChanged;
    protected void raise_TargetStateChanged(object sender, OcaPowerManagerTargetStateChangedEventArgs e)
    {
      EventHandler<OcaPowerManagerTargetStateChangedEventArgs> handler = TargetStateChanged;
      if (handler != null)
      {
        handler(sender, e);
      }
    }
    #endregion EventHandlers

    /// <summary>
    /// Mirrors OnStateChanged, but the power state passed on is the target state, raised through
    /// TargetStateChanged.
    /// </summary>
    protected unsafe void OnTargetStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaPowerState targetState, OcaPropertyChangeType changeType)
    {
      OcaSessionID tmpSessionID = (OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      OcaONo tmpEmitterONo;
      tmpEmitterONo = (OcaONo)emitterONo;
      OcaPowerManagerTargetStateChangedEventArgs args = new OcaPowerManagerTargetStateChangedEventArgs
        (tmpSessionID, blob, tmpEmitterONo, (Oca.Occ.DataTypes.Management.OcaPowerState)targetState, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
      EventHandler<OcaPowerManagerTargetStateChangedEventArgs> handler = TargetStateChanged;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    /// <summary>
    /// Internal forwarder for the target state notification.
    /// </summary>
    internal unsafe void InternalOnTargetStateChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, OcaPowerState targetState, OcaPropertyChangeType changeType)
    {
      OnTargetStateChanged(sessionID, context, emitterONo, targetState, changeType);
    }
    #endregion TargetStateChanged

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // true is an explicit dispose, and false comes from finalization. Both branches release the
      // native handler first and then call the base Dispose with the same flag.
      if (disposing)
      {
        #region !DISPOSE_SECTION
        // The finally block makes the base class clean up even if releasing the native handler
        // throws.
        try
        {
          DisposeManaged();
        }
        finally
        {
          base.Dispose(true);
        }
        #endregion !DISPOSE_SECTION
      }
      else
      {
        #region !FINALIZE_SECTION
        // Finalizer path: DisposeManaged and its flag are bypassed, and ReleaseNative is called
        // directly.
        try
        {
          ReleaseNative();
        }
        finally
        {
          base.Dispose(false);
        }
        #endregion !FINALIZE_SECTION
      }
    }

    #region Construction/Destruction
    /// <summary>
    /// The m_bDisposed check makes repeated Dispose calls harmless. The flag is set even when the
    /// release already happened, so later calls skip it.
    /// </summary>
    private void DisposeManaged()
    {
      if (!m_bDisposed)
      {
        ReleaseNative();
      }
      m_bDisposed = true;
    }
    #endregion Construction/Destruction
  }
}
