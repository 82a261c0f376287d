/*
 * Defines the payloads and the managed event source for switch property changes: the current
 * position, the list of position names and the list of per-position enabled flags. For each
 * property, an internal entry point forwards a native callback to a protected On method. That
 * method converts the raw arguments into managed types, builds the matching event args and invokes
 * that property's subscribers with this handler as sender. The two list callbacks receive
 * switch-specific native list pointers, which are reinterpreted as generic native list pointers so
 * shared converters can build read-only collections. Dispose releases the native handler pointer
 * before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  /// <summary>
  /// Carries the new switch position alongside the session, context, emitter and change type that
  /// the base class stores; the value is fixed at construction and exposed read-only.
  /// </summary>
  public class OcaSwitchPositionChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private OcaUint16 m_position;

    public OcaUint16 Position => this.m_position;

    internal OcaSwitchPositionChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint16 position, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_position = position;
    }
  }

  /// <summary>
  /// Holds the position names as a read-only collection, so subscribers cannot add or remove
  /// entries through this object; the constructor stores the given collection as is, without
  /// copying it.
  /// </summary>
  public class OcaSwitchPositionNamesChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> m_positionNames;

    public ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> PositionNames => this.m_positionNames;

    internal OcaSwitchPositionNamesChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> positionNames, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_positionNames = positionNames;
    }
  }

  /// <summary>
  /// Holds the enabled flags as a read-only collection, stored exactly as the constructor receives
  /// it.
  /// </summary>
  public class OcaSwitchPositionEnabledsChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private ReadOnlyCollection<OcaBoolean> m_positionEnableds;

    public ReadOnlyCollection<OcaBoolean> PositionEnableds => this.m_positionEnableds;

    internal OcaSwitchPositionEnabledsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaBoolean> positionEnableds, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_positionEnableds = positionEnableds;
    }
  }

  public partial class OcaSwitchEventHandler: Oca.Occ.Proxies.Workers.Actuators.Events.OcaActuatorEventHandler
  {
    /// <summary>
    /// Backing delegates for the three events; the synchronized accessors replace each one as a
    /// whole rather than changing it, since Delegate.Combine and Delegate.Remove return new
    /// delegates.
    /// </summary>
    private EventHandler<OcaSwitchPositionChangedEventArgs> m_positionChanged;
    private EventHandler<OcaSwitchPositionNamesChangedEventArgs> m_positionNamesChanged;
    private EventHandler<OcaSwitchPositionEnabledsChangedEventArgs> m_positionEnabledsChanged;
    /// <summary>
    /// Guards the disposing path so that DisposeHandler releases the native handler at most once.
    /// </summary>
    private bool m_bDisposed;
    private unsafe global::OcaNative.OcaSwitchProxy.EventHandler* m_native;

    /// <summary>
    /// Marks the handler disposed only after ReleaseNative returns; if the release throws, the flag
    /// stays false and another Dispose(true) tries again.
    /// </summary>
    private void DisposeHandler()
    {
      if (!this.m_bDisposed)
        this.ReleaseNative();
      this.m_bDisposed = true;
    }

    public event EventHandler<OcaSwitchPositionChangedEventArgs> PositionChanged
    {
      // Synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe
      // calls on any of the three events cannot overwrite each other's updates to the delegate
      // fields.
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_positionChanged = (EventHandler<OcaSwitchPositionChangedEventArgs>) Delegate.Combine((Delegate) this.m_positionChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_positionChanged = (EventHandler<OcaSwitchPositionChangedEventArgs>) Delegate.Remove((Delegate) this.m_positionChanged, (Delegate) value);
    }

    /// <summary>
    /// Lets derived code raise PositionChanged with its own sender; reading the field into a local
    /// first means an unsubscribe on another thread after the null test cannot cause a null
    /// invocation.
    /// </summary>
    protected void raise_PositionChanged(object sender, OcaSwitchPositionChangedEventArgs e)
    {
      EventHandler<OcaSwitchPositionChangedEventArgs> eventHandler = this.m_positionChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    public event EventHandler<OcaSwitchPositionNamesChangedEventArgs> PositionNamesChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_positionNamesChanged = (EventHandler<OcaSwitchPositionNamesChangedEventArgs>) Delegate.Combine((Delegate) this.m_positionNamesChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_positionNamesChanged = (EventHandler<OcaSwitchPositionNamesChangedEventArgs>) Delegate.Remove((Delegate) this.m_positionNamesChanged, (Delegate) value);
    }

    /// <summary>
    /// Same copy-then-test pattern as raise_PositionChanged, applied to the names event.
    /// </summary>
    protected void raise_PositionNamesChanged(object sender, OcaSwitchPositionNamesChangedEventArgs e)
    {
      EventHandler<OcaSwitchPositionNamesChangedEventArgs> eventHandler = this.m_positionNamesChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    public event EventHandler<OcaSwitchPositionEnabledsChangedEventArgs> PositionEnabledsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_positionEnabledsChanged = (EventHandler<OcaSwitchPositionEnabledsChangedEventArgs>) Delegate.Combine((Delegate) this.m_positionEnabledsChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_positionEnabledsChanged = (EventHandler<OcaSwitchPositionEnabledsChangedEventArgs>) Delegate.Remove((Delegate) this.m_positionEnabledsChanged, (Delegate) value);
    }

    protected void raise_PositionEnabledsChanged(object sender, OcaSwitchPositionEnabledsChangedEventArgs e)
    {
      EventHandler<OcaSwitchPositionEnabledsChangedEventArgs> eventHandler = this.m_positionEnabledsChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    /// <summary>
    /// Exposes the switch-specific native handler to the base class as the common root pointer
    /// type.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*) this.m_native;

    /// <summary>
    /// The event args are built before the subscriber test, so the conversions run even when nobody
    /// is subscribed; with a null field the method returns without invoking anything.
    /// </summary>
    protected unsafe void OnPositionChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort position, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      OcaUint16 position1 = (OcaUint16) position;
      OcaSwitchPositionChangedEventArgs e = new OcaSwitchPositionChangedEventArgs(sessionId, context1, emitterONo1, position1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaSwitchPositionChangedEventArgs> positionChanged = this.m_positionChanged;
      if (positionChanged == null)
        return;
      positionChanged((object) this, e);
    }

    protected unsafe void OnPositionNamesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSwitchProxyStringList* positionNames, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      // The switch string-list pointer is cast to the generic native string list so the shared
      // converter can read it; the result is a managed read-only collection of OcaString.
      ReadOnlyCollection<Oca.Occ.DataTypes.OcaString> positionNames1 = NativeStringListConverter.ConvertNativeToManaged((global::OcaNative.NativeStringList*) positionNames);
      OcaSwitchPositionNamesChangedEventArgs e = new OcaSwitchPositionNamesChangedEventArgs(sessionId, context1, emitterONo1, positionNames1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaSwitchPositionNamesChangedEventArgs> positionNamesChanged = this.m_positionNamesChanged;
      if (positionNamesChanged == null)
        return;
      positionNamesChanged((object) this, e);
    }

    protected unsafe void OnPositionEnabledsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSwitchProxyBooleanList* positionEnableds, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      // Same reinterpretation for the boolean list, which gives a read-only collection of
      // OcaBoolean.
      ReadOnlyCollection<OcaBoolean> positionEnableds1 = NativeBoolListConverter.ConvertNativeToManaged((global::OcaNative.NativeBoolList*) positionEnableds);
      OcaSwitchPositionEnabledsChangedEventArgs e = new OcaSwitchPositionEnabledsChangedEventArgs(sessionId, context1, emitterONo1, positionEnableds1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaSwitchPositionEnabledsChangedEventArgs> positionEnabledsChanged = this.m_positionEnabledsChanged;
      if (positionEnabledsChanged == null)
        return;
      positionEnabledsChanged((object) this, e);
    }

    /// <summary>
    /// These internal forwarders let code in this assembly reach the protected On methods; each one
    /// passes its arguments through unchanged.
    /// </summary>
    internal unsafe void InternalOnPositionChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort position, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnPositionChanged(sessionID, context, emitterONo, position, changeType);
    }

    internal unsafe void InternalOnPositionNamesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSwitchProxyStringList* positionNames, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnPositionNamesChanged(sessionID, context, emitterONo, positionNames, changeType);
    }

    internal unsafe void InternalOnPositionEnabledsChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaSwitchProxyBooleanList* positionEnableds, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnPositionEnabledsChanged(sessionID, context, emitterONo, positionEnableds, changeType);
    }

    /// <summary>
    /// With disposing true, the guarded DisposeHandler releases the native handler, and
    /// base.Dispose(true) runs in a finally block so base cleanup happens even if the release
    /// throws. With disposing false, ReleaseNative is called directly, again followed by
    /// base.Dispose(false) in a finally block.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DisposeHandler();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          this.ReleaseNative();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }
}
