using System;
using System.Runtime.CompilerServices;
using System.Security;
using Ixdalin.CAP.OCP.IBonjourServices;
using Oca.HostInterface.Interfaces;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Ixdalin.Omneo.HostInterface.Interfaces
{
    /// <summary>
    /// Base of the platform implementations of the OMNEO host interface: the platform hands the
    /// native events of the OMNEO helpers (AES67, ARNI, bridge, Dante, neighbor discovery, PTP) to
    /// their handlers and makes keys.
    /// </summary>
    public abstract class OmneoHostInterfaceFactory : IDisposable
    {
        [SpecialName]
        internal IntPtr op_Implicit() => Native;

        /// <summary>
        /// Subclasses supply the native factory that Initialize passes to the host.
        /// </summary>
        protected abstract IntPtr Native
        {
            get;
        }

        protected OmneoHostInterfaceFactory()
        {
        }

        public abstract ushort NumberOfConnectedControllers
        {
            get;
            set;
        }

        public abstract unsafe void HandleAes67NodeEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe void HandleArniEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe void HandleBridgeEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe void HandleDanteNodeEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe void HandleNeighborDiscoveryEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe void HandlePTPClockEvent(void* eventHandler, int eventID, byte* eventData);

        public abstract unsafe bool GenerateAesKey(byte keySize, byte* key);

        public abstract bool NetworkHealthy
        {
            get;
        }

        public abstract void Dispose();
    }

    /// <summary>
    /// The OMNEO host interface: it starts the OMNEO services on one network interface and hands out
    /// the service browsers of the OMNEO domains.
    /// </summary>
    public sealed partial class OmneoHostInterface : IDisposable
    {
        /// <summary>
        /// The identity under which OMNEO devices keep their factory pre-shared key.
        /// </summary>
        public static readonly string DefaultPskIdentity = "OCA-PSK";

        private static OmneoHostInterface s_singleton = null;

        private bool m_bDisposed;

        [SecurityCritical]
        private IntPtr m_native;

        public static OmneoHostInterface Instance
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (null == s_singleton)
                {
                    s_singleton = new OmneoHostInterface();
                }
                return s_singleton;
            }
        }

        private OmneoHostInterface()
        {
            m_bDisposed = false;
            m_native = HostInterfaceNative.OmneoHostInterface_Create();
        }

        /// <summary>
        /// The pre-shared key OMNEO devices have from the factory under DefaultPskIdentity.
        /// </summary>
        public static byte[] GetFactoryDefaultPsk()
        {
            return HostInterfaceNative.OmneoHostInterface_GetFactoryDefaultPsk();
        }

        /// <param name="factory">The platform implementation.</param>
        /// <param name="networkInterfaceIndex">The network interface the OMNEO services run on; 0 for all.</param>
        /// <param name="nrDanteNodes">The number of audio nodes to prepare; 0 for the default.</param>
        public bool Initialize(OmneoHostInterfaceFactory factory, uint networkInterfaceIndex, uint nrDanteNodes)
        {
            if (null == factory)
            {
                throw new ArgumentNullException("factory");
            }
            bool initialized = HostInterfaceNative.OmneoHostInterface_Initialize(m_native, factory.op_Implicit(), networkInterfaceIndex, nrDanteNodes);
            GC.KeepAlive(factory);
            GC.KeepAlive(this);
            return initialized;
        }

        public void Terminate()
        {
            HostInterfaceNative.OmneoHostInterface_Terminate(m_native);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A new service browser on the OMNEO host interface; the caller disposes it.
        /// </summary>
        public OmneoServiceBrowser RetrieveServiceBrowser()
        {
            OmneoServiceBrowser browser = new OmneoServiceBrowser(HostInterfaceNative.Ocp1ServiceBrowser_Create());
            GC.KeepAlive(this);
            return browser;
        }

        public void Dispose()
        {
            if (!m_bDisposed)
            {
                HostInterfaceNative.OmneoHostInterface_Destroy(m_native);
                m_native = IntPtr.Zero;
                if (s_singleton == this)
                {
                    s_singleton = null;
                }
            }
            m_bDisposed = true;
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A DNS-SD service browser of the OMNEO host interface. It owns its native browser.
    /// </summary>
    public class OmneoServiceBrowser : Ocp1ServiceBrowser, IServiceBrowser
    {
        [SecurityCritical]
        private IntPtr m_ownNative;

        internal unsafe OmneoServiceBrowser(IntPtr native)
            : base((global::OcaNative.IOcp1ServiceBrowser*)(void*)native)
        {
            m_ownNative = native;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (IntPtr.Zero != m_ownNative)
            {
                HostInterfaceNative.Ocp1ServiceBrowser_Destroy(m_ownNative);
                m_ownNative = IntPtr.Zero;
            }
        }
    }
}
