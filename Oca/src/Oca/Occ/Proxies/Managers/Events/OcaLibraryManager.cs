/*
 * Defines the argument types for a library manager's property-change events, plus a handler that
 * turns native callbacks into managed events. A callback enters through an Internal method, which
 * forwards to the matching protected On method. That method converts the session id, context blob,
 * emitter object number, payload and change type into managed values, builds the argument object
 * and invokes the subscribed delegate with the handler itself as sender. The three delegate fields
 * are the only event state; add and remove lock the instance, and every raise path copies the
 * field to a local before testing it for null. Disposal releases the native handler through
 * ReleaseOnce on the explicit path and through ReleaseNative directly on the finalizer path.
 */
using System;

namespace Oca.Occ.Proxies.Managers.Events
{
  /// <summary>
  /// Carries a list of library object numbers. Both the patch-library and the parset-library events
  /// use this type, so which event is raised tells which list changed.
  /// </summary>
  public class OcaLibraryManagerLibrariesChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    /// <summary>
    /// Holds the collection passed to the constructor as it was given; a null passed in is returned
    /// as null.
    /// </summary>
    private System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> m_libraries;
    public System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> Libraries
    {
      get
      {
        return m_libraries;
      }
    }
    
    /// <summary>
    /// Internal, so only code in this assembly, such as the On methods below, can create these
    /// arguments; the shared fields go to the base class.
    /// </summary>
    internal OcaLibraryManagerLibrariesChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> libraries, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
    : base(sessionID, context, emitterONo, changeType)
    {
      this.m_libraries = libraries;
    }
  }
  
  /// <summary>
  /// Carries the identifier of the library volume reported as the new current patch.
  /// </summary>
  public class OcaLibraryManagerCurrentPatchChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private Oca.Occ.DataTypes.Library.OcaLibVolIdentifier m_currentPatch;
    public Oca.Occ.DataTypes.Library.OcaLibVolIdentifier CurrentPatch
    {
      get
      {
        return m_currentPatch;
      }
    }
    
    internal OcaLibraryManagerCurrentPatchChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.Library.OcaLibVolIdentifier currentPatch, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
    : base(sessionID, context, emitterONo, changeType)
    {
      this.m_currentPatch = currentPatch;
    }
  }
  
  public partial class OcaLibraryManagerEventHandler : Oca.Occ.Proxies.Managers.Events.OcaManagerEventHandler
  {
    /// <summary>
    /// Backing delegates for the three events; each is null while nothing is subscribed.
    /// </summary>
    private System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> m_patchLibrariesChanged;
    private System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> m_parsetLibrariesChanged;
    private System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs> m_currentPatchChanged;
    /// <summary>
    /// Set by ReleaseOnce so that the explicit dispose path releases the native handler once.
    /// </summary>
    private bool m_bDisposed;
    /// <summary>
    /// Native handler, exposed to the base class through Native as an OcaRoot pointer.
    /// </summary>
    private unsafe global::OcaNative.OcaLibraryManagerProxy.EventHandler* m_native;

    /// <summary>
    /// If ReleaseNative throws, the flag is not set and a later call tries again; after a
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

    public event System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> PatchLibrariesChanged
    {
      // Synchronized locks the instance, so concurrent adds and removes cannot overwrite each
      // other's result. Combine returns a new delegate rather than changing the old one.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        m_patchLibrariesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs>)System.Delegate.Combine(m_patchLibrariesChanged, value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_patchLibrariesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs>)System.Delegate.Remove(m_patchLibrariesChanged, value);
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_PatchLibrariesChanged(object sender, Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs e)
    {
      // Copying the field first means an unsubscribe on another thread between the check and the
      // call cannot leave a null delegate to invoke. Unlike in the On methods, the caller chooses
      // the sender here.
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> handler = m_patchLibrariesChanged;
      if (handler != null)
        handler(sender, e);
    }

    public event System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> ParsetLibrariesChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        m_parsetLibrariesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs>)System.Delegate.Combine(m_parsetLibrariesChanged, value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_parsetLibrariesChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs>)System.Delegate.Remove(m_parsetLibrariesChanged, value);
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_ParsetLibrariesChanged(object sender, Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs e)
    {
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> handler = m_parsetLibrariesChanged;
      if (handler != null)
        handler(sender, e);
    }

    public event System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs> CurrentPatchChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        // Uses the same locking as the other events; each event has its own delegate field, so
        // subscribers to one never see the others.
        m_currentPatchChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs>)System.Delegate.Combine(m_currentPatchChanged, value);
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_currentPatchChanged = (System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs>)System.Delegate.Remove(m_currentPatchChanged, value);
      }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_CurrentPatchChanged(object sender, Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs e)
    {
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs> handler = m_currentPatchChanged;
      if (handler != null)
        handler(sender, e);
    }

    /// <summary>
    /// Hands the base class this handler's native pointer as its root type.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native
    {
      get
      {
        return (global::OcaNative.OcaRoot*)m_native;
      }
    }

    protected unsafe void OnPatchLibrariesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibraryManagerProxyONoList* patchLibraries, global::OcaNative.OcaPropertyChangeType changeType)
    {
      // Each native argument is converted to its managed counterpart before any subscriber sees
      // it; the change type is narrowed to a byte first.
      Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      Oca.Occ.DataTypes.Framework.OcaONo emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
      // The library-manager list pointer is reinterpreted as the generic object-number list that
      // ONoListConverter reads.
      System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> libraries = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)patchLibraries);
      Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs args = new Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs(session, blob, emitter, libraries, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> handler = m_patchLibrariesChanged;
      // The sender is this handler, not the emitting object; the emitter is carried in the
      // arguments.
      if (handler != null)
        handler(this, args);
    }
    
    /// <summary>
    /// Same conversion as the patch path, but it raises ParsetLibrariesChanged from its own
    /// delegate field.
    /// </summary>
    protected unsafe void OnParsetLibrariesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibraryManagerProxyONoList* parsetLibraries, global::OcaNative.OcaPropertyChangeType changeType)
    {
      Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      Oca.Occ.DataTypes.Framework.OcaONo emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
      System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaONo> libraries = Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*)parsetLibraries);
      Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs args = new Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs(session, blob, emitter, libraries, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerLibrariesChangedEventArgs> handler = m_parsetLibrariesChanged;
      if (handler != null)
        handler(this, args);
    }
    
    protected unsafe void OnCurrentPatchChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibVolIdentifier* currentPatch, global::OcaNative.OcaPropertyChangeType changeType)
    {
      Oca.Occ.DataTypes.Framework.OcaSessionID session = (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
      Oca.Occ.DataTypes.OcaBlob blob = (Oca.Occ.DataTypes.OcaBlob)context;
      Oca.Occ.DataTypes.Framework.OcaONo emitter = (Oca.Occ.DataTypes.Framework.OcaONo)emitterONo;
      // The current patch identifier comes from its explicit pointer conversion rather than from a
      // list converter.
      Oca.Occ.DataTypes.Library.OcaLibVolIdentifier patch = (Oca.Occ.DataTypes.Library.OcaLibVolIdentifier)currentPatch;
      Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs args = new Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs(session, blob, emitter, patch, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);
      System.EventHandler<Oca.Occ.Proxies.Managers.Events.OcaLibraryManagerCurrentPatchChangedEventArgs> handler = m_currentPatchChanged;
      if (handler != null)
        handler(this, args);
    }
    
    /// <summary>
    /// These internal entry points let other code in the assembly reach the protected On methods,
    /// passing every argument through unchanged.
    /// </summary>
    internal unsafe void InternalOnPatchLibrariesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibraryManagerProxyONoList* patchLibraries, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnPatchLibrariesChanged(sessionID, context, emitterONo, patchLibraries, changeType);
    }
    internal unsafe void InternalOnParsetLibrariesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibraryManagerProxyONoList* parsetLibraries, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnParsetLibrariesChanged(sessionID, context, emitterONo, parsetLibraries, changeType);
    }
    internal unsafe void InternalOnCurrentPatchChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaLibVolIdentifier* currentPatch, global::OcaNative.OcaPropertyChangeType changeType)
    {
      this.OnCurrentPatchChanged(sessionID, context, emitterONo, currentPatch, changeType);
    }
    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      // On the explicit path the release is guarded by ReleaseOnce. base.Dispose(true) runs in
      // finally, so base cleanup happens even if the release throws.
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
        // On the finalizer path ReleaseNative is called directly, without the flag, before
        // base.Dispose(false).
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
