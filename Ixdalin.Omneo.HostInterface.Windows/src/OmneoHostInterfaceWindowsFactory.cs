/*
 * Wraps a native host-interface object for Windows. The constructor stores the result of native()
 * in m_native, and each member forwards to a matching native_ call. Every call is followed by
 * GC.KeepAlive(this), so the instance stays reachable until the native call returns and the
 * finalizer cannot run native_dtor in the middle of it. Both explicit disposal and finalization
 * end in native_dtor.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Ixdalin.Omneo.HostInterface.Interfaces;

namespace Ixdalin.Omneo.HostInterface.Windows
{
    public unsafe partial class OmneoHostInterfaceWindowsFactory : OmneoHostInterfaceFactory, IDisposable
    {
        #region Windows constructors

        /// <summary>
        /// m_native is set once, here, before any other member can be used.
        /// </summary>
        public OmneoHostInterfaceWindowsFactory()
        {
            m_native = native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This runs only when Dispose() was not called, because Dispose() suppresses finalization;
        /// it passes false to mark the finalizer path.
        /// </summary>
        ~OmneoHostInterfaceWindowsFactory()
        {
            Dispose(false);
        }

        private void Destroy()
        {
            native_dtor();
        }

        // Protected implementation of Dispose pattern.
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches reach native_dtor: the disposing path goes through Destroy and the
            // finalizer path calls it directly.
            if (disposing)
            {
                Destroy();
            }
            else
            {
                native_dtor();
            }
        }
        #endregion
        
        #region Windows HostInterfaceObject members

        public override ushort NumberOfConnectedControllers
        {
            get
            {
	            // The value is read from native state on every access and is not cached on the
	            // managed side.
	            ushort managedResult = native_NumberOfConnectedControllers_get();
                GC.KeepAlive(this);
                return managedResult;
            }
            set
            {
                native_NumberOfConnectedControllers_set(value);
                GC.KeepAlive(this);
            }
        }

        unsafe public override void HandleAes67NodeEvent(void* eventHandler, int eventID, byte* eventData)
        {
            // The void* is cast unchecked, so the caller must pass a pointer to an Aes67 node
            // change handler. The same rule applies to each Handle*Event method with its own
            // handler type.
            native_HandleAes67Event((global::OcaNative.OmneoAes67NodeHelper.IAes67NodeChangedEventHandler*)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        unsafe public override void HandleArniEvent(void *eventHandler, int eventID, byte *eventData)
        {
            native_HandleArniEvent((global::OcaNative.OmneoArniHelper.IOmneoArniNotificationEventHandler *)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        unsafe public override void HandleBridgeEvent(void* eventHandler, int eventID, byte* eventData)
        {
            native_HandleBridgeEvent((global::OcaNative.OmneoBridgeHelper.IOmneoBridgeNotificationEventHandler*)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        unsafe public override void HandleDanteNodeEvent(void* eventHandler, int eventID, byte* eventData)
        {
            native_HandleDanteNodeEvent((global::OcaNative.OmneoDanteNodeHelper.IDanteNodeChangedEventHandler*)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        unsafe public override void HandleNeighborDiscoveryEvent(void* eventHandler, int eventID, byte* eventData)
        {
            native_HandleNeighborDiscoveryEvent((global::OcaNative.OmneoNeighborDiscoveryHelper.IOmneoNeighborDiscoveryNotificationEventHandler*)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        unsafe public override void HandlePTPClockEvent(void* eventHandler, int eventID, byte* eventData)
        {
            native_HandlePTPClockEvent((global::OcaNative.IOmneoPTPClockEventHandler*)eventHandler, eventID, eventData);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public override bool GenerateAesKey(byte keySize, byte* key)
        {
	        // The native call's bool is returned unchanged; the U1 attribute marshals it as a
	        // single byte.
	        bool managedResult = native_GenerateAesKey(keySize, key);
            GC.KeepAlive(this);
            return managedResult;
        }

        public override bool NetworkHealthy {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // not supported in windows
               return true;
            }
        }
        #endregion

        #region Windows IDisposable members
        public sealed override void Dispose()
        {
            // Suppressing finalization afterwards means the finalizer will not run Dispose(false),
            // and so will not call native_dtor again.
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
