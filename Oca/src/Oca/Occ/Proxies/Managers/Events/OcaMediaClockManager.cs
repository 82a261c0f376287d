/*
 * Defines the argument types for a media clock manager's property-change events, plus a handler
 * that turns native callbacks into managed events. A callback enters through an Internal method,
 * which forwards to a protected On method. That method converts the session id, context blob,
 * emitter object number, payload list and change type, builds the argument object and invokes the
 * subscribed delegate with the handler as sender. The clock list is converted by ONoListConverter
 * and the supported clock types by MediaClockTypeListConverter. Subscription locks the instance,
 * and raising copies the delegate to a local first. Disposal releases the native handler once on
 * the explicit path and directly on the finalizer path.
 */
using System;

namespace Oca.Occ.Proxies.Managers.Events
{
  /// <summary>
  /// Carries the object numbers of the manager's clocks after a change.
  /// </summary>
  public class OcaMediaClockManagerClocksChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> m_clocks;
    public System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> Clocks
    {
      get
      {
        return m_clocks;
      }
    }
    
    /// <summary>
    /// Internal, so only assembly code can create these; the collection is stored as given and the
    /// shared fields go to the base class.
    /// </summary>
    internal OcaMediaClockManagerClocksChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> clocks, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
    : base(sessionID, context, emitterONo, changeType)
    {
      this.m_clocks = clocks;
    }
  }
  
  /// <summary>
  /// Carries the list of clock types the manager reports as supported.
  /// </summary>
  public class OcaMediaClockManagerSupportedClockTypesChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> m_supportedClockTypes;
    public System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> SupportedClockTypes
    {
      get
      {
        return m_supportedClockTypes;
      }
    }
    
    /// <summary>
    /// Internal like the clocks arguments; the list is stored as passed.
    /// </summary>
    internal OcaMediaClockManagerSupportedClockTypesChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> clockTypes, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
    : base(sessionID, context, emitterONo, changeType)
    {
      this.m_supportedClockTypes = clockTypes;
    }
  }
  
  public partial class OcaMediaClockManagerEventHandler : Oca.Occ.Proxies.Managers.Events.OcaManagerEventHandler
  {
    /// <summary>
    /// Backing delegates for the two events; each is null while nothing is subscribed.
    /// </summary>
    private System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs> m_clocksChanged;
    private System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs> m_supportedClockTypesChanged;
    /// <summary>
    /// Set by ReleaseOnce so that the explicit dispose path releases the native handler once.
    /// </summary>
    private bool m_bDisposed;
    private unsafe global::OcaNative.OcaMediaClockManagerProxy.EventHandler* m_native;

    /// <summary>
    /// A throw from ReleaseNative leaves the flag unset, so a later call retries; after a
    /// successful release, repeat calls do nothing.
    /// </summary>
    private void ReleaseOnce()
    {
      if (!m_bDisposed)
      {
        this.ReleaseNative();
      }
      m_bDisposed = true;
    }

    public event System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs> ClocksChanged
    {
      // Synchronized locks the instance so concurrent adds and removes cannot lose a subscriber;
      // Combine builds a new delegate.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        m_clocksChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs>)System.Delegate.Combine(m_clocksChanged, value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_clocksChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs>)System.Delegate.Remove(m_clocksChanged, value);
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_ClocksChanged(object sender, Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs e)
    {
      // The local copy stops a concurrent unsubscribe from nulling the delegate between the check
      // and the call; the caller picks the sender.
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs> handler = m_clocksChanged;
      if (handler != null)
        handler(sender, e);
    }

    public event System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs> SupportedClockTypesChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        m_supportedClockTypesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs>)System.Delegate.Combine(m_supportedClockTypesChanged, value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_supportedClockTypesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs>)System.Delegate.Remove(m_supportedClockTypesChanged, value);
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_SupportedClockTypesChanged(object sender, Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs e)
    {
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs> handler = m_supportedClockTypesChanged;
      if (handler != null)
        handler(sender, e);
    }

    /// <summary>
    /// Exposes the native handler to the base class as an OcaRoot pointer.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native
    {
      get
      {
        return (global::OcaNative.OcaRoot*)m_native;
      }
    }

    protected unsafe void OnClocksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockManagerProxyONoList* clockList, global::OcaNative.OcaPropertyChangeType changeType)
    {
      // Each native argument becomes its managed counterpart before subscribers run; the change
      // type passes through a byte.
      Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      Oca.Occ.DataTypes.Framework.OcaONo emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
      // The manager-specific list pointer is reinterpreted as the generic object-number list that
      // ONoListConverter reads.
      System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> clocks = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)clockList);
      Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs args = new Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs(session, blob, emitter, clocks, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerClocksChangedEventArgs> handler = m_clocksChanged;
      if (handler != null)
        handler(this, args);
    }
    
    /// <summary>
    /// Fed by the native clock-source-types callback, but it raises SupportedClockTypesChanged.
    /// </summary>
    protected unsafe void OnClockSourceTypesSupportedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockManagerProxyMediaClockTypeList* clockTypes, global::OcaNative.OcaPropertyChangeType changeType)
    {
      Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      Oca.Occ.DataTypes.Framework.OcaONo emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
      // Clock types go through MediaClockTypeListConverter after the pointer is reinterpreted as
      // its generic list type.
      System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockType> types = Oca.Occ.DataTypes.MediaClockTypeListConverter.ConvertNativeToManaged((global::OcaNative.NativeMediaClockTypeList*)clockTypes);
      Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs args = new Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs(session, blob, emitter, types, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaMediaClockManagerSupportedClockTypesChangedEventArgs> handler = m_supportedClockTypesChanged;
      // The sender is this handler; the emitter object number travels in the arguments.
      if (handler != null)
        handler(this, args);
    }
    
    /// <summary>
    /// Internal entry points that forward every argument unchanged to the protected On methods.
    /// </summary>
    internal unsafe void InternalOnClocksChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockManagerProxyONoList* clockList, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnClocksChanged(sessionID, context, emitterONo, clockList, changeType);
    }
    internal unsafe void InternalOnClockSourceTypesSupportedChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaMediaClockManagerProxyMediaClockTypeList* clockTypes, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnClockSourceTypesSupportedChanged(sessionID, context, emitterONo, clockTypes, changeType);
    }
    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      // On the explicit path the release is guarded by ReleaseOnce, with base.Dispose(true) in
      // finally so base cleanup still runs if the release throws.
      if (disposing)
      {
        try
        {
          this.ReleaseOnce();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        // On the finalizer path ReleaseNative is called directly, not through the flag, followed
        // by base.Dispose(false).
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
