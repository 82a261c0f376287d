/*
 * Defines an abstract managed base over a native object that derived classes expose through
 * GetNativeObject. Lock and Unlock pass that pointer and a session ID to native calls and cast the
 * returned native status to the managed OcpStatus. The nested EventArgs carries the emitter's
 * object number, and disposal follows the standard pattern.
 */
#pragma warning disable 1591

namespace Ixdalin.CAP.OCP.Data
{
  using System.Runtime.InteropServices;
  using System.Runtime.ExceptionServices;
  using Cpp_OcpStatus = global::OcaNative.OcpStatus;
  using System;
  using Ixdalin.CAP.OCP.Data;

  #region OcpRoot
  public abstract partial class OcpRoot : IDisposable
  {
    public static byte ClassVersion { get { return enum_property_OcpRoot_ClassVersion_get(); } }

    internal unsafe abstract global::OcaNative.OcpRoot* GetNativeObject();

    #region Methods
    public unsafe OcpStatus Lock(SessionID sessionID)
    {
      Cpp_OcpStatus ret = enum_method_OcpRoot_Lock(GetNativeObject(), sessionID);
      // Keeps this wrapper reachable until the native call returns, so it cannot be finalized
      // while the call may still use the pointer taken from it.
      GC.KeepAlive(this);
      return (OcpStatus)ret;
    }

    public unsafe OcpStatus Unlock(SessionID sessionID)
    {
      Cpp_OcpStatus ret = enum_method_OcpRoot_Unlock(GetNativeObject(), sessionID);
      GC.KeepAlive(this);
      return (OcpStatus)ret;
    }
    #endregion

    #region C-Tor and D-Tor

    public class EventArgs : System.EventArgs
    {
      public OcpONo EmitterONo
      {
        get { return m_emitterONo; }
      }

      internal EventArgs(uint emitterONo)
      {
        // The uint becomes an OcpONo through an implicit conversion.
        OcpONo tmp = emitterONo;
        m_emitterONo = tmp;
      }

      private OcpONo m_emitterONo;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
    {
      // The public Dispose always passes true, so this branch runs only the managed cleanup and
      // never the native one.
      if (disposing)
      {
        DisposeManagedObjects();
      }
      else // finalizer called
      {
        DisposeNativeObjects();
      }
    }

    protected OcpRoot() { }

    private void DisposeManagedObjects()
    { }

    private void DisposeNativeObjects()
    { }
    #endregion

    #region IDisposable Members
    public void Dispose()
    {
      Dispose(true);
      // Runs after Dispose(true), so a later finalization does not take the disposing-false path.
      GC.SuppressFinalize(this);
    }
    #endregion

  }
  #endregion
}
#pragma warning restore 1591
