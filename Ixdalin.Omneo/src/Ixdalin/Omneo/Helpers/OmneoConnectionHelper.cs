/*
 * Wraps a native connection helper object whose handle the constructor obtains and stores, and
 * which ConnectInsecure passes to native code along with its arguments to get a session ID. A
 * static method generates private keys through a temporary unmanaged buffer. Disposal goes through
 * Dispose(bool), which picks the explicit or finalizer path. A static counter tracks constructed
 * instances across threads.
 */
using System;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using System.Runtime.InteropServices;

namespace Ixdalin.Omneo.Helpers
{
    public partial class OmneoConnectionHelper : IDisposable
    {

        /// <summary>
        /// Bit flags that can be combined, so a value of 3 means both FactoryDefaultPsk and
        /// FactoryDefaultPskIdentity are set.
        /// </summary>
        [Flags]
        public enum PskStatus : int
        {
            None = (int)0,
            FactoryDefaultPsk = (int)1,
            FactoryDefaultPskIdentity = (int)2,
            PskNotDefault = (int)4,
            Certificate = (int)16
        }

        /// <summary>
        /// Supplies the private key and certificate bytes for a given host or IP address and port.
        /// </summary>
        public interface IConnectionCallback
        {
            byte[] GetPrivateKey(string hostOrIp, UInt16 port);
            byte[] GetCertificate(string hostOrIp, UInt16 port);
        }

        private static int s_instanceCount = 0;

        [System.Security.SecurityCritical]
        private static IntPtr s_connectionCallback;

        private bool m_bDisposed;

        [System.Security.SecurityCritical]
        private IntPtr m_native;
        
        static public byte[] GeneratePrivateKey()
        {
            byte[] privateKey = null;
            // The native call may use at most 2048 bytes, and the buffer is freed in the finally
            // block even if the call throws.
            IntPtr pPrivateKey = Marshal.AllocHGlobal(2048);
            try
            {
                Int32 privateKeySize = global::OcaNative.NativeMethods.OmneoConnectionHelper_GeneratePrivateKey(2048, pPrivateKey);
                // A zero or negative size yields null; a size of 1190 copies exactly 1190 bytes
                // into a new array.
                if (privateKeySize > 0)
                {
                    privateKey = new byte[privateKeySize];
                    Marshal.Copy(pPrivateKey, privateKey, 0, privateKeySize);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pPrivateKey);
            }
            
            return privateKey;
        }

        public OmneoConnectionHelper()
        {
            m_bDisposed = false;
            m_native = IntPtr.Zero;
            // The counter is incremented atomically before the native object exists, so instances
            // created on several threads are all counted.
            System.Threading.Interlocked.Increment(ref s_instanceCount);
            m_native = global::OcaNative.NativeMethods.OmneoConnectionHelper_new();
            // Keeps this instance reachable until the native construction call has returned.
            GC.KeepAlive(this);
        }
        #region IDisposable Support
        protected virtual IntPtr Native
        {
            get { return m_native; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // True from the public Dispose, false from the finalizer path.
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer is suppressed, so the object is not cleaned up
            // a second time.
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
        #endregion

        public OcaSessionID ConnectInsecure( OcaONo networkONo,
                                             OcaString destHostOrIPAddress,
                                             OcaUint16 port,
                                             SocketNetworkProtocolType socketNetworkProtocolType,
                                             Ocp1ServiceBrowser pServiceBrowser,
                                             OcaString deviceName)
        {
            // Both strings are checked before any native call, so a null value throws without
            // contacting the device.
            if (destHostOrIPAddress == null)
                throw new ArgumentNullException(nameof(destHostOrIPAddress));

            if (deviceName == null)
                throw new ArgumentNullException(nameof(deviceName));
           
            // A null service browser is passed through as null; the native result is cast to the
            // session ID type.
            var sessionId = (OcaSessionID)global::OcaNative.NativeMethods.OmneoConnectionHelper_ConnectInsecure(m_native, (uint)networkONo, destHostOrIPAddress, (ushort)port, socketNetworkProtocolType, pServiceBrowser == null ? null : pServiceBrowser, deviceName);
            // Keeps the marshalled arguments and this instance alive until the native call has
            // returned.
            GC.KeepAlive(destHostOrIPAddress);
            GC.KeepAlive(pServiceBrowser);
            GC.KeepAlive(deviceName);
            GC.KeepAlive(this);
            return sessionId;
        }

        static OmneoConnectionHelper()
        {
            // Resets the counter and the callback pointer before any instance is created.
            s_instanceCount = 0;
            s_connectionCallback = IntPtr.Zero;
        }
    }
}
