/*
 * Wraps the native Windows host interface factory: the static creator returns a native handle, the
 * instance keeps it in m_native, and each member passes that handle to the matching
 * HostInterfaceNative entry point. native_dtor releases the handle. The six event methods differ
 * only in the handler pointer type and all reach the same native HandleEvent call.
 */
using System;
using System.Security;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo.HostInterface.Windows
{
    /// <summary>
    /// The native half of the Windows OMNEO host interface factory.
    /// </summary>
    public unsafe partial class OmneoHostInterfaceWindowsFactory
    {
        /// <summary>
        /// Handle to the native factory. It is owned by this object, set from native() and reset to
        /// zero by native_dtor.
        /// </summary>
        [SecurityCritical]
        private IntPtr m_native;

        /// <summary>
        /// Gives the base class the same handle, so base code reaches the same native object this
        /// half works on.
        /// </summary>
        protected override IntPtr Native => m_native;

        private static IntPtr native()
        {
            // Each call creates a separate native factory; the caller keeps the returned handle
            // and must release it through native_dtor.
            return HostInterfaceNative.OmneoHostInterfaceWindowsFactory_Create();
        }

        private void native_dtor()
        {
            // The handle has to be destroyed before it is cleared, or the native object can no
            // longer be reached.
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_Destroy(m_native);
            // Zeroing the field stops later calls from passing a handle that has already been
            // destroyed.
            m_native = IntPtr.Zero;
        }

        private ushort native_NumberOfConnectedControllers_get()
        {
            return HostInterfaceNative.OmneoHostInterfaceWindowsFactory_GetNumberOfConnectedControllers(m_native);
        }

        private void native_NumberOfConnectedControllers_set(ushort value)
        {
            // The count goes straight to the native factory; this side keeps no copy, so the
            // getter always reads the native value.
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_SetNumberOfConnectedControllers(m_native, value);
        }

        private void native_HandleAes67Event(global::OcaNative.OmneoAes67NodeHelper.IAes67NodeChangedEventHandler* eventHandler, int eventID, byte* eventData)
        {
            // The handler pointer, event id and raw event data are passed on unchanged; C#
            // overload resolution picks the native HandleEvent by the handler pointer type, and
            // the other event methods below work the same way.
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private void native_HandleArniEvent(global::OcaNative.OmneoArniHelper.IOmneoArniNotificationEventHandler* eventHandler, int eventID, byte* eventData)
        {
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private void native_HandleBridgeEvent(global::OcaNative.OmneoBridgeHelper.IOmneoBridgeNotificationEventHandler* eventHandler, int eventID, byte* eventData)
        {
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private void native_HandleDanteNodeEvent(global::OcaNative.OmneoDanteNodeHelper.IDanteNodeChangedEventHandler* eventHandler, int eventID, byte* eventData)
        {
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private void native_HandleNeighborDiscoveryEvent(global::OcaNative.OmneoNeighborDiscoveryHelper.IOmneoNeighborDiscoveryNotificationEventHandler* eventHandler, int eventID, byte* eventData)
        {
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private void native_HandlePTPClockEvent(global::OcaNative.IOmneoPTPClockEventHandler* eventHandler, int eventID, byte* eventData)
        {
            HostInterfaceNative.OmneoHostInterfaceWindowsFactory_HandleEvent(m_native, eventHandler, eventID, eventData);
        }

        private bool native_GenerateAesKey(byte keySize, byte* key)
        {
            // The key size and the caller's buffer pointer are passed straight through; the native
            // result is returned as it is.
            return HostInterfaceNative.OmneoHostInterfaceWindowsFactory_GenerateAesKey(m_native, keySize, key);
        }
    }
}
