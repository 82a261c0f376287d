/*
 * Turns native string-actuator setting-change callbacks into a managed .NET event and owns the
 * native handler pointer behind it. An internal entry point forwards each callback to
 * OnSettingChanged. That method converts the session ID, context blob, emitter object number,
 * string and change type into managed types, packs them into OcaStringChangedEventArgs and invokes
 * the current SettingChanged subscribers with this handler as sender. Subscription changes are
 * serialized by locking the instance. Dispose releases the native pointer before the base class
 * finishes its own cleanup.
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
  public partial class OcaStringActuatorEventHandler: OcaBasicActuatorEventHandler
  {
    private EventHandler<OcaStringChangedEventArgs> m_settingChanged;
    /// <summary>
    /// Set once the disposing path has run ReleaseNative, so a second Dispose(true) does not
    /// release the native handler again.
    /// </summary>
    private bool m_bDisposed;
    private unsafe global::OcaNative.OcaStringActuatorProxy.EventHandler* m_native;

    /// <summary>
    /// The flag is set only after ReleaseNative returns, so if the release throws, the flag stays
    /// false and a later call tries the release again.
    /// </summary>
    private void DisposeHandler()
    {
      if (!this.m_bDisposed)
        this.ReleaseNative();
      this.m_bDisposed = true;
    }

    public event EventHandler<OcaStringChangedEventArgs> SettingChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_settingChanged = (EventHandler<OcaStringChangedEventArgs>) Delegate.Combine((Delegate) this.m_settingChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_settingChanged = (EventHandler<OcaStringChangedEventArgs>) Delegate.Remove((Delegate) this.m_settingChanged, (Delegate) value);
    }

    protected void raise_SettingChanged(object sender, OcaStringChangedEventArgs e)
    {
      // Copying the delegate to a local before the null test means that a subscriber removed on
      // another thread between the test and the call cannot leave a null delegate to invoke.
      EventHandler<OcaStringChangedEventArgs> eventHandler = this.m_settingChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*) this.m_native;

    protected unsafe void OnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* setting, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      Oca.Occ.DataTypes.OcaString setting1 = (Oca.Occ.DataTypes.OcaString) setting;
      OcaStringChangedEventArgs e = new OcaStringChangedEventArgs(sessionId, context1, emitterONo1, setting1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaStringChangedEventArgs> settingChanged = this.m_settingChanged;
      if (settingChanged == null)
        return;
      settingChanged((object) this, e);
    }

    internal unsafe void InternalOnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* setting, global::OcaNative.OcaPropertyChangeType changeType) => this.OnSettingChanged(sessionID, context, emitterONo, setting, changeType);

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
