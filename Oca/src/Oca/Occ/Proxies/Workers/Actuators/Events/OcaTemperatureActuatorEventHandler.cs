/*
 * Carries temperature-actuator changes from native code to managed subscribers.
 * OcaTemperatureChangedEventArgs holds the new OcaTemperature together with the common
 * property-change details. The handler's internal entry point forwards a native callback, whose
 * temperature arrives as a float, to OnTemperatureChanged. That method converts the temperature
 * and the other arguments, builds the args and invokes TemperatureChanged subscribers with this
 * handler as sender. Subscriptions are serialized by locking the instance, and Dispose releases
 * the native handler pointer before base cleanup.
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
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  /// <summary>
  /// Immutable payload: the temperature is set in the constructor and can only be read afterwards.
  /// </summary>
  public class OcaTemperatureChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private OcaTemperature m_temperature;

    public OcaTemperature Temperature => this.m_temperature;

    internal OcaTemperatureChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaTemperature temperature, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_temperature = temperature;
    }
  }

  public partial class OcaTemperatureActuatorEventHandler: OcaActuatorEventHandler
  {
    private EventHandler<OcaTemperatureChangedEventArgs> m_temperatureChanged;
    /// <summary>
    /// Set after the disposing path releases the native handler, so repeated Dispose(true) calls
    /// skip the release.
    /// </summary>
    private bool m_bDisposed;
    private unsafe global::OcaNative.OcaTemperatureActuatorProxy.EventHandler* m_native;

    private void DisposeHandler()
    {
      if (!this.m_bDisposed)
        this.ReleaseNative();
      this.m_bDisposed = true;
    }

    public event EventHandler<OcaTemperatureChangedEventArgs> TemperatureChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add =>
        this.m_temperatureChanged = (EventHandler<OcaTemperatureChangedEventArgs>) Delegate.Combine((Delegate) this.m_temperatureChanged, (Delegate) value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove =>
        this.m_temperatureChanged = (EventHandler<OcaTemperatureChangedEventArgs>) Delegate.Remove((Delegate) this.m_temperatureChanged, (Delegate) value);
    }

    protected void raise_TemperatureChanged(object sender, OcaTemperatureChangedEventArgs e)
    {
      // Copied to a local so that a concurrent unsubscribe between the null test and the call
      // cannot produce a null invocation.
      EventHandler<OcaTemperatureChangedEventArgs> eventHandler = this.m_temperatureChanged;
      if (eventHandler == null)
        return;
      eventHandler(sender, e);
    }

    protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*) this.m_native;

    protected unsafe void OnTemperatureChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float temperature, global::OcaNative.OcaPropertyChangeType changeType)
    {
      OcaSessionID sessionId = (OcaSessionID) sessionID;
      Oca.Occ.DataTypes.OcaBlob context1 = (Oca.Occ.DataTypes.OcaBlob) context;
      OcaONo emitterONo1 = (OcaONo) emitterONo;
      // The native float goes through OcaTemperature's explicit conversion, and the args are built
      // even if nobody has subscribed.
      OcaTemperature temperature1 = (OcaTemperature) temperature;
      OcaTemperatureChangedEventArgs e = new OcaTemperatureChangedEventArgs(sessionId, context1, emitterONo1, temperature1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
      EventHandler<OcaTemperatureChangedEventArgs> temperatureChanged = this.m_temperatureChanged;
      if (temperatureChanged == null)
        return;
      temperatureChanged((object) this, e);
    }

    internal unsafe void InternalOnTemperatureChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float temperature, global::OcaNative.OcaPropertyChangeType changeType) => this.OnTemperatureChanged(sessionID, context, emitterONo, temperature, changeType);

    /// <summary>
    /// The finally blocks make base cleanup run even when releasing the native handler throws. Only
    /// the disposing path consults m_bDisposed; the finalizer path calls ReleaseNative directly.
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
