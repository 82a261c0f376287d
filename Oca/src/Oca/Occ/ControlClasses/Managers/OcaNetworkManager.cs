/*
 * Exposes the device's network manager as a lazily created process-wide instance and reads its
 * object number and property descriptors from the native library. Instance builds the object on
 * first access and returns that same object until a managed Dispose clears the static reference;
 * the next access then creates a new one. Disposing with isDisposing true runs the managed path
 * once, guarded by m_bDisposed, while the false path calls ReleaseNative without that guard.
 */
namespace Oca.Occ.ControlClasses.Managers
{
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Management of networks connected to the OCA device
    /// </summary>
    public partial class OcaNetworkManager : OcaManager, IDisposable
    {
        /// <summary>
        /// Set after the first managed dispose, so a repeated Dispose() neither clears the
        /// singleton nor releases native resources a second time.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        private bool m_bDisposed;

        public static OcaONo ObjectNumber
        {
            get
            {
                return (OcaONo)global::OcaNative.NativeMethods.OcaNetworkManagerObjectNumber;
            }
        }

        public static OcaPropertyDescriptor NetworksPropertyDescriptor
        {
            get
            {
                OcaPropertyDescriptor descriptor;

                unsafe
                {
                    // A one-element stack buffer receives the descriptor from the native call and
                    // is converted to the managed type inside the unsafe block, so no pointer
                    // escapes this getter.
                    global::OcaNative.OcaPropertyDescriptor* localDescriptor = stackalloc global::OcaNative.OcaPropertyDescriptor[1];
                    global::OcaNative.NativeMethods.OcaNetworkManagerNetworksPropertyDescriptor(localDescriptor);
                    descriptor = (OcaPropertyDescriptor)(*localDescriptor);
                }

                return descriptor;
            }
        }

        public static OcaPropertyDescriptor StreamNetworksPropertyDescriptor
        {
            get
            {
                OcaPropertyDescriptor descriptor;

                unsafe
                {
                    global::OcaNative.OcaPropertyDescriptor* localDescriptor = stackalloc global::OcaNative.OcaPropertyDescriptor[1];
                    global::OcaNative.NativeMethods.OcaNetworkManagerStreamNetworksPropertyDescriptor(localDescriptor);
                    descriptor = (OcaPropertyDescriptor)(*localDescriptor);
                }

                return descriptor;
            }
        }

        public static OcaNetworkManager Instance
        {
            get
            {
                // After Dispose sets m_singleton to null, this branch creates a fresh manager on
                // the next access.
                if (null == m_singleton)
                {
                    m_singleton = new OcaNetworkManager();
                }

                return m_singleton;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                DisposeManaged();
            }
            else
            {
                DisposeUnmanaged();
            }
        }

        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                // Clearing the static reference keeps Instance from handing out this disposed
                // object.
                m_singleton = null;

                ReleaseNative();
            }

            m_bDisposed = true;
        }

        protected OcaNetworkManager()
        {
            m_bDisposed = false;
        }

        private void DisposeUnmanaged()
        {
            ReleaseNative();
        }


        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            // Each read calls the native create function and returns its pointer; this class keeps
            // no native pointer field of its own.
            get { return global::OcaNative.NativeMethods.OcaNetworkManagerCreate(); }
        }


        public void Dispose()
        {
            Dispose(true);

            // The managed path has already released everything, so the runtime is told not to
            // finalize this object.
            GC.SuppressFinalize(this);
        }


        static OcaNetworkManager m_singleton = null;
    }
}
