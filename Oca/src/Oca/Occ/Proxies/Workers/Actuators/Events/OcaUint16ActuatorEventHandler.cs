/*
 * Delivers changes of a 16-bit unsigned actuator setting from native code to managed subscribers.
 * A native callback enters through InternalOnSettingChanged. OnSettingChanged then converts the
 * ushort setting and the session, context, emitter and change-type arguments into managed types,
 * wraps them in OcaUint16ChangedEventArgs and invokes SettingChanged with this handler as sender.
 * Event accessors lock the instance, and Dispose releases the native handler pointer before
 * letting the base class clean up.
 */
using System;
using System.Collections.Generic;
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
  /// Read-only payload holding the new OcaUint16 setting on top of the common property-change
  /// details.
  /// </summary>
  public class OcaUint16ChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private OcaUint16 m_setting;

    public OcaUint16 Setting => this.m_setting;

    internal OcaUint16ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint16 setting, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_setting = setting;
    }
  }

  public partial class OcaUint16ActuatorEventHandler: Oca.Occ.Proxies.Workers.Actuators.Events.OcaBasicActuatorEventHandler
  {
    private EventHandler<OcaUint16ChangedEventArgs> m_settingChanged;
    /// <summary>
    /// Keeps Dispose(true) from releasing the native handler a second time; it becomes true only
    /// after the first release returns.
    /// </summary>
    private bool m_bDisposed;
    private unsafe global::OcaNative.OcaUint16ActuatorProxy.EventHandler* m_native;

    private void DisposeHandler()
    {
      if (!this.m_bDisposed)
        this.ReleaseNative();
      this.m_bDisposed = true;
    }

    public event EventHandler<OcaUint16ChangedEventArgs> SettingChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_settingChanged = (EventHandler<OcaUint16ChangedEventArgs>) Delegate.Combine((Delegate) this.m_settingChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_settingChanged = (EventHandler<OcaUint16ChangedEventArgs>) Delegate.Remove((Delegate) this.m_settingChanged, (Delegate) value);
    }

    protected void raise_SettingChanged(object sender, OcaUint16ChangedEventArgs e)
    {
      EventHandler<OcaUint16ChangedEventArgs> eventHandler = this.m_settingChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    /// <summary>
    /// Gives the base class the native handler as the common root pointer type.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*) this.m_native;

    protected unsafe void OnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort setting, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      // The args are built before the check for subscribers, so the conversions run even when
      // SettingChanged has none; with no subscribers the method simply returns.
      OcaUint16 setting1 = (OcaUint16) setting;
      OcaUint16ChangedEventArgs e = new OcaUint16ChangedEventArgs(sessionId, context1, emitterONo1, setting1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaUint16ChangedEventArgs> settingChanged = this.m_settingChanged;
      if (settingChanged == null)
        return;
      settingChanged((object) this, e);
    }

    internal unsafe void InternalOnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort setting, global::OcaNative.OcaPropertyChangeType changeType) => this.OnSettingChanged(sessionID, context, emitterONo, setting, changeType);

    /// <summary>
    /// The disposing path goes through the guarded DisposeHandler, while the finalizer path calls
    /// ReleaseNative directly. Both end with base.Dispose in a finally block, so base cleanup still
    /// runs if the release throws.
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
