/*
 * Exposes a manager object's memory and DNS utilization as .NET events and forwards configuration,
 * IGMP and reset calls to native OcpArniManager_* functions. Native notifications enter through
 * the internal On* methods, which wrap the raw values in event-args objects and invoke the
 * subscribed handlers with this proxy as sender. Calls that start an operation pass the proxy's
 * SessionID, while each End* method forwards only a handle and returns the native status
 * unchanged. Dispose runs this class's cleanup step before the base class's, picking the managed
 * or finalizer path from the disposing flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.CAP.OCP.Proxies
{
   public partial class OcpArniManagerProxy : OcpManagerProxy
   {
       /// <summary>
       /// Raw pointer to a native event-handler object of this proxy's type; the garbage collector
       /// does not track what it points at.
       /// </summary>
       private unsafe global::OcaNative.OcpArniManagerProxy.EventHandler* m_eventHandler;

       public event EventHandler<MemoryUtilizationChangedEventArgs> MemoryUtilizationChanged;
       /// <summary>
       /// Carries the new utilization byte alongside the session ID and emitter object number kept
       /// by the base EventArgs; the value is fixed at construction and only readable afterwards.
       /// </summary>
       public class MemoryUtilizationChangedEventArgs : OcpRootProxy.EventArgs
       {
           private byte m_memoryUtilization;
           public byte MemoryUtilization
           {
               get { return m_memoryUtilization; }
           }

           internal MemoryUtilizationChangedEventArgs(ushort sessionID, uint emitterONo, byte memoryUtilization)
               : base(sessionID, emitterONo)
           {
               m_memoryUtilization = memoryUtilization;
           }
       }

       /// <summary>
       /// Each read builds a new OcpPropertyID pairing ClassID with property index 1; the DNS
       /// property below uses index 2.
       /// </summary>
       public static OcpPropertyID MEMORY_UTILIZATION_PROPERTY_ID
       {
           get
           {
               return new OcpPropertyID(ClassID, 1);
           }
       }

       public event EventHandler<DnsUtilizationChangedEventArgs> DnsUtilizationChanged;
       /// <summary>
       /// Same shape as the memory args, but the value is a 32-bit unsigned integer rather than a
       /// byte.
       /// </summary>
       public class DnsUtilizationChangedEventArgs : OcpRootProxy.EventArgs
       {
           private uint m_dnsUtilization;
           public uint DnsUtilization
           {
               get { return m_dnsUtilization; }
           }

           internal DnsUtilizationChangedEventArgs(ushort sessionID, uint emitterONo, uint dnsUtilization)
               : base(sessionID, emitterONo)
           {
               m_dnsUtilization = dnsUtilization;
           }
       }

       public static OcpPropertyID DNS_UTILIZATION_PROPERTY_ID
       {
           get
           {
               return new OcpPropertyID(ClassID, 2);
           }
       }

       /// <summary>
       /// Read from the native helper on every access rather than cached in the proxy.
       /// </summary>
       public static OcpONo ObjectNumber
       {
           get
           {
               return global::OcaNative.OCPArniManagerProxy_Helper.OBJECT_NUMBER;
           }
       }

       public OcpStatus EndConfigureGeneral(uint handle)
       {
           return OcpArniManager_EndConfigureGeneral(handle);
       }

       public OcpStatus EndConfigureDhcp(uint handle)
       {
           return OcpArniManager_EndConfigureDhcp(handle);
       }

       /// <summary>
       /// Starts IGMP configuration on this proxy's session; the state flag is marshalled as a
       /// one-byte value.
       /// </summary>
       public OcpStatus ConfigureIgmp([MarshalAs(UnmanagedType.U1)] bool state, ushort version, ushort repetitionRate)
       {
           return OcpArniManager_ConfigureIgmp(SessionID, state, version, repetitionRate);
       }

       public OcpStatus EndConfigureIgmp(uint handle)
       {
           return OcpArniManager_EndConfigureIgmp(handle);
       }

       public OcpStatus EndConfigureDns(uint handle)
       {
           return OcpArniManager_EndConfigureDns(handle);
       }

       public OcpStatus EndConfigureCarp(uint handle)
       {
           return OcpArniManager_EndConfigureCarp(handle);
       }

       public OcpStatus EndConfigureSubdomainList(uint handle)
       {
           return OcpArniManager_EndConfigureSubdomainList(handle);
       }

       /// <summary>
       /// Sends the reset on this proxy's session; EndResetToDefault takes only a handle.
       /// </summary>
       public OcpStatus ResetToDefault()
       {
           return OcpArniManager_ResetToDefault(SessionID);
       }

       public OcpStatus EndResetToDefault(uint handle)
       {
           return OcpArniManager_EndResetToDefault( handle);
       }

        // ------------ Event handlers -------------   memory utilization

        protected void raise_MemoryUtilizationChanged(object sender, MemoryUtilizationChangedEventArgs e)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a NullReferenceException.
            EventHandler<MemoryUtilizationChangedEventArgs> eh = MemoryUtilizationChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Entry point for native notifications: wraps the raw byte in event args and raises the
        /// event with this proxy as sender, whereas raise_MemoryUtilizationChanged forwards a
        /// sender and args supplied by its caller.
        /// </summary>
        internal void OnMemoryUtilizationChanged(ushort sessionID, uint emitterONo, byte memoryUtilization)
        {
            MemoryUtilizationChangedEventArgs args = new MemoryUtilizationChangedEventArgs(sessionID, emitterONo, memoryUtilization);

            EventHandler<MemoryUtilizationChangedEventArgs> eh = MemoryUtilizationChanged;
            if (eh != null)
            {
                eh(this, args);
            }
        }

        // ------------ Event handlers -------------   dns utilization

        protected void raise_DnsUtilizationChanged(object sender, DnsUtilizationChangedEventArgs e)
        {
            EventHandler<DnsUtilizationChangedEventArgs> eh = DnsUtilizationChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Same path as OnMemoryUtilizationChanged, carrying the 32-bit DNS value.
        /// </summary>
        internal void OnDnsUtilizationChanged(ushort sessionID, uint emitterONo, uint dnsUtilization)
        {
            DnsUtilizationChangedEventArgs args = new DnsUtilizationChangedEventArgs(sessionID, emitterONo, dnsUtilization);

            EventHandler<DnsUtilizationChangedEventArgs> eh = DnsUtilizationChanged;
            if (eh != null)
            {
                eh(this, args);
            }
        }

        /// <summary>
        /// With disposing true, runs Dispose_Unmanaged then base.Dispose(true); with false,
        /// Dispose_Finalizer then base.Dispose(false). The finally blocks make the base cleanup run
        /// even if this class's step throws, and the attribute lets corrupted-state exceptions from
        /// native code be handled here so those blocks still run.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Dispose_Unmanaged();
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
                    this.Dispose_Finalizer();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
