/*
 * Wraps the native subscription manager as one shared managed object. Instance creates the wrapper
 * on first use and returns the same object after that. Native asks native code for its instance on
 * every access. Each command narrows the session ID and its arguments to native types, calls the
 * matching native function and casts the result back to a managed type. Dispose(true) clears the
 * cached wrapper and disposes the native object once. The finalizer path of Dispose(bool) goes
 * through ReleaseNative instead.
 */
using System;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.ControlClasses.Managers;
namespace Oca.Occ.ControlClasses.Managers
{
  public class OcaSubscriptionManager : OcaManager,
    IDisposable
  {
    #region PropertyDefinitions
    /// <summary>
    /// Cast from a native constant, so no instance is needed to read it and the value never depends
    /// on a particular wrapper.
    /// </summary>
    static public OcaONo ObjectNumber
    {
      get
      {
        return (OcaONo)(global::OcaNative.NativeMethods.OcaSubscriptionManager_ObjectNumber);
      }
    }
    static public unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor StatePropertyDescriptor { 
      // Builds a new managed descriptor from the native call each time it is read.
      get {return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)(global::OcaNative.NativeMethods.OcaSubscriptionManager_StatePropertyDescriptor());}}
    #endregion PropertyDefinitions

    /// <summary>
    /// The pointer is fetched from native code on every access rather than stored in a field, so
    /// every command acts on the native singleton.
    /// </summary>
    protected override unsafe global::OcaNative.OcaRoot* Native
    {
      get
      {
        return (global::OcaNative.OcaRoot*)(global::OcaNative.NativeMethods.OcaSubscriptionManager_GetInstance());
      }
    }

    #region Construction/Destruction
    #region DestructorDestructionBlock
    #region CommonDestructorBlock
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // true means an explicit Dispose call, where managed state such as the cached singleton may
      // be touched; false is the finalizer path, which only releases the native side.
      if (disposing)
      {
        // managed destructor code

        #region ! DISPOSE_SECTION
        DisposeManaged();
        #endregion !DISPOSE_SECTION

      }
      else
      {
        // unmanaged destructor (finalize) code
        #region ! FINALIZE_SECTION
        ReleaseNative();
        #endregion !FINALIZE_SECTION
      }
    }
    #endregion CommonDestructorBlock
    public void Dispose()
    {
      #region  DISPOSE_SECTION
      Dispose(true);
      // Stops the runtime from finalizing this object, so after an explicit dispose the finalizer
      // branch of Dispose(bool) does not release the native object a second time.
      GC.SuppressFinalize(this);
      #endregion  DISPOSE_SECTION
    }
    #endregion DestructorDestructionBlock
    /// <summary>
    /// Holds the wrapper that Instance hands out. DisposeManaged resets it to null, so the next
    /// Instance access builds a fresh wrapper.
    /// </summary>
    private static OcaSubscriptionManager m_singleton = null;

    #region Singleton Access Methods
    static public OcaSubscriptionManager Instance
    {
      get
      {
        if (null == m_singleton)
        {
          m_singleton = new OcaSubscriptionManager();
        }
        return m_singleton;
      }
    }
    #endregion Singleton Access Methods

    private bool m_bDisposed = false;
    private void DisposeManaged()
    {
      // With the m_bDisposed guard, a repeated Dispose neither clears a newer singleton nor
      // disposes the native object again.
      if (!m_bDisposed)
      {
        m_singleton = null;
        global::OcaNative.NativeMethods.OcaSubscriptionManager_Dispose();
      }
      m_bDisposed = true;
    }
    /// <summary>
    /// Protected, so code outside this class and its subclasses gets the object only through
    /// Instance.
    /// </summary>
    protected OcaSubscriptionManager()
    {
      m_bDisposed = false;
    }
    private void ReleaseNative()
    {
      global::OcaNative.NativeMethods.OcaSubscriptionManager_Dispose();
    }
    #endregion Construction/Destruction

    #region CommandDefinitions
    #region RemoveSubscription

    ///<summary>
    ///  Remove a subscription.
    ///  <para>A subscriber shall remove its method description object from the object given as ONo argument</para>
    ///</summary>
    ///<param name="ocaEvent">Event</param>
    ///<param name="subscriber">Method</param>
    ///
    #endregion RemoveSubscription

    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus RemoveSubscription(OcaSessionID sessionID,  Oca.Occ.DataTypes.EventSubscription.OcaEvent ocaEvent, Oca.Occ.DataTypes.EventSubscription.OcaMethod subscriber)
    {
      if (null == (object)ocaEvent) throw new System.ArgumentNullException("ocaEvent");
      if (null == (object)subscriber) throw new System.ArgumentNullException("subscriber");
      // The session ID is narrowed to UInt16, and the event and method are passed as pointers to
      // their native objects taken through op_Implicit.
      Oca.Occ.DataTypes.Framework.OcaStatus retVal = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManager_RemoveSubscription((global::OcaNative.OcaSubscriptionManager*)(Native), (UInt16)sessionID, ocaEvent.op_Implicit(), subscriber.op_Implicit());
      // These keep the argument wrappers, and with them the native objects they point to,
      // reachable until the native call has returned.
      GC.KeepAlive(ocaEvent);
      GC.KeepAlive(subscriber);
      // Keeps this wrapper from being finalized, and the native object from being disposed, while
      // the call is still running.
      GC.KeepAlive(this);
      return retVal;
    }

    #region DisableNotifications

    ///<summary>
    ///  DisableNotifications.
    ///  <para>The target device shall undertake all actions to disable the sending of notifications to the subscriber
    ///  that called <c>DisableNotifications</c> .</para>
    ///</summary>
    ///  

    #endregion DisableNotifications

    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus DisableNotifications(OcaSessionID sessionID)
    {
      Oca.Occ.DataTypes.Framework.OcaStatus retVal = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManager_DisableNotifications((global::OcaNative.OcaSubscriptionManager*)(Native), (UInt16)sessionID);
      GC.KeepAlive(this);
      return retVal;
    }

    #region ReEnableNotifications

    ///<summary>
    ///  ReEnableNotifications.
    ///  <para>The target device shall undertake all actions to reenable the sending of notifications to the subscriber
    ///  that called <c>ReEnableNotifications</c> .</para>
    ///</summary>
    ///  

    #endregion ReEnableNotifications

    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus ReEnableNotifications(OcaSessionID sessionID)
    {
      Oca.Occ.DataTypes.Framework.OcaStatus retVal = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManager_ReEnableNotifications((global::OcaNative.OcaSubscriptionManager*)(Native), (UInt16)sessionID);
      GC.KeepAlive(this);
      return retVal;
    }

    #region SetNrEvents
    ///<summary>
    ///  Set the maximum number of events in a Async_Custom notification.
    ///  <para>Called to set the maximium number of events that the device may send.</para> 
    ///</summary>
    ///<param name = "nrEvents">nrEvents</param>
    #endregion SetNrEvents
    public unsafe OcaBoolean SetNrEvents(OcaUint16 nrEvents)
    {
      // Unlike the other commands, this returns an OcaBoolean rather than a status; nrEvents is
      // narrowed to UInt16 before the call.
      OcaBoolean retVal = (OcaBoolean)global::OcaNative.NativeMethods.OcaSubscriptionManager_SetNrEvents((global::OcaNative.OcaSubscriptionManager*)(Native), (UInt16)(nrEvents));
      GC.KeepAlive(this);
      return retVal;
    }
  #endregion CommandDefinitions
  }
}
