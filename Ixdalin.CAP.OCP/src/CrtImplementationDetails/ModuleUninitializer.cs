/*
 * Keeps one stack of cleanup handlers per application domain and runs them when the domain unloads
 * or the process exits. The static constructor creates the single instance, and its constructor
 * subscribes one shared delegate to both events. AddHandler pushes each handler, and the unload
 * callback runs all of them, both under the same lock. Because a Stack enumerates from the top,
 * handlers run in reverse order of registration.
 */
using System;
using System.Collections;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace CrtImplementationDetails
{
  [Serializable]
  internal class OpenMPWithMultipleAppdomainsException : Exception
  {
    protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }

    public OpenMPWithMultipleAppdomainsException()
    {
    }
  }
  internal class ModuleUninitializer : Stack
  {
    [SecurityCritical]
    static ModuleUninitializer()
    {
      @lock = new object();
      _ModuleUninitializer = new ModuleUninitializer();
    }
    [SecuritySafeCritical]
    private ModuleUninitializer()
    {
      EventHandler handler = new EventHandler(SingletonDomainUnload);
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }
    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
    {
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        RuntimeHelpers.PrepareConstrainedRegions();
        // lockTaken is set only once the lock is held, so the finally block releases only a lock
        // that was actually taken.
        System.Threading.Monitor.Enter(@lock, ref lockTaken);
        // Prepares the handler ahead of time so it can run inside a constrained region during
        // unload.
        RuntimeHelpers.PrepareDelegate(handler);
        Push(handler);
      }
      finally
      {
        if (lockTaken)
          System.Threading.Monitor.Exit(@lock);
      }
    }
    [PrePrepareMethod]
    [SecurityCritical]
    private void SingletonDomainUnload(object source, EventArgs arguments)
    {
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        RuntimeHelpers.PrepareConstrainedRegions();
        System.Threading.Monitor.Enter(@lock, ref lockTaken);
        // Each handler gets the original event's source and arguments.
        foreach (EventHandler t in this)
          t(source, arguments);
      }
      finally
      {
        if (lockTaken)
          System.Threading.Monitor.Exit(@lock);
      }
    }
    private static object @lock;
    internal static ModuleUninitializer _ModuleUninitializer;
  }
}
