using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security;
using Oca;
using Oca.Occ.ControlClasses;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Networks;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Agents.Events;
using Oca.Occ.Proxies.Networks;
using Oca.Occ.Proxies.Networks.Events;
using Oca.Ocp1;

using System.Runtime.ExceptionServices;

namespace Oca.Ocp1
{
    [Obsolete("This control class is no longer used since AES70-2018. It is retained for backwards compatibility.")]
    public partial class Ocp1UdpNetwork :
               Oca.Occ.ControlClasses.Agents.OcaNetwork,
               IDisposable
    {
        /// <summary>
        /// Get the UDP notification port number.
        /// </summary>
        public unsafe OcaUint16 UdpNotificationSocketPort
        {
            get
            {
                // Native is read before the call, so this object must stay reachable until the
                // native getter returns.
                OcaUint16 Result = (OcaUint16)global::OcaNative.NativeOcp1UdpNetwork.GetUdpNotificationSocketPort(Native);

                // KeepAlive keeps the finalizer from freeing the native object while the call is
                // still in progress.
                GC.KeepAlive(this);
                GC.KeepAlive(this);

                return Result;
            }
        }

        /// <summary>
        /// Get the insecure TCP listen port number.
        /// </summary>
        public unsafe OcaUint16 InsecureListenSocketPort
        {
            get
            {
                OcaUint16 Result = (OcaUint16)global::OcaNative.NativeOcp1UdpNetwork.GetInsecureListenSocketPort(Native);

                GC.KeepAlive(this);
                GC.KeepAlive(this);

                return Result;
            }
        }

        /// <summary>
        /// The native handle starts as zero; the wrapper has no native object until something else
        /// assigns one.
        /// </summary>
        protected unsafe Ocp1UdpNetwork() : base()
        {
            m_bDisposed = false;
            m_native = IntPtr.Zero;
        }

        /// <summary>
        /// The finalizer passes false, which skips the guard and calls DisposeOthersThis directly.
        /// </summary>
        ~Ocp1UdpNetwork()
        {
            Dispose(false);
        }

        bool m_bDisposed;

        /// <summary>
        /// The flag is set even when the cleanup is skipped, so repeated Dispose calls run
        /// DisposeOthersThis at most once.
        /// </summary>
        private void DisposeOthers()
        {
            if (!m_bDisposed)
            {
                DisposeOthersThis();
            }

            m_bDisposed = true;
        }

        /// <summary>
        /// Open a UDP notification socket and have the device send event messages to the specified port.
        /// </summary>
        /// <param name="port">The destination port number.</param>
        /// <returns>Success if the socket could be opened.</returns>
        public unsafe OcaBoolean OpenUdpNotificationSocket(OcaUint16 port)
        {
            bool Result = global::OcaNative.NativeOcp1UdpNetwork.OpenUdpNotificationSocket(Native, (ushort)port);

            GC.KeepAlive(this);
            GC.KeepAlive(this);

            return (OcaBoolean)Result;
        }

        /// <summary>
        /// Close the UDP notification socket.
        /// </summary>
        /// <returns>True if the socket could be successfully closed.</returns>
        public unsafe OcaBoolean CloseUdpNotificationSocket()
        {
            bool Result = global::OcaNative.NativeOcp1UdpNetwork.CloseUdpNotificationSocket(Native);

            GC.KeepAlive(this);
            GC.KeepAlive(this);

            return (OcaBoolean)Result;
        }

        /// <summary>
        /// Join a multicast group so that UDP messages such as discovery broadcast packets
        /// will be received.
        /// </summary>
        /// <param name="address">The network address.</param>
        /// <returns>True if the device could join the specified multicast group address.</returns>
        public unsafe OcaBoolean JoinUdpNotificationMulticastGroup(Ocp1NetworkAddress address)
        {
            // A null address is rejected here, before it is passed to the native call.
            if (null == address)
            {
                throw new ArgumentNullException("address");
            }

            bool Result = global::OcaNative.NativeOcp1UdpNetwork.JoinUdpNotificationMulticastGroup(Native, address);

            // The address is kept alive alongside this object until the native call completes.
            GC.KeepAlive(address);
            GC.KeepAlive(this);
            GC.KeepAlive(this);

            return (OcaBoolean)Result;
        }

        /// <summary>
        /// Leave a multicast group so that UDP messages such as discovery broadcast packets
        /// will not be received.
        /// </summary>
        /// <param name="address">The network address.</param>
        /// <returns>True if the device could leave the specified multicast group address.</returns>
        public unsafe OcaBoolean LeaveUdpNotificationMulticastGroup(Ocp1NetworkAddress address)
        {
            // A null address is rejected here, before it is passed to the native call.
            if (null == address)
            {
                throw new ArgumentNullException("address");
            }

            bool Result = global::OcaNative.NativeOcp1UdpNetwork.LeaveUdpNotificationMulticastGroup(Native, address);

            GC.KeepAlive(address);
            GC.KeepAlive(this);
            GC.KeepAlive(this);

            return (OcaBoolean)Result;
        }

        /// <summary>
        /// Report whether the device considers the specified session ID valid.
        /// </summary>
        /// <param name="sessionID">session ID to check for validity.</param>
        /// <returns>True if the specified session ID is valid.</returns>
        public unsafe OcaBoolean IsSessionIDValid(OcaSessionID sessionID)
        {
            // The session ID is narrowed to ushort for the native call. Only one KeepAlive follows
            // it.
            OcaBoolean Result = (OcaBoolean)global::OcaNative.NativeOcp1UdpNetwork.IsSessionIDValid(Native, (ushort)sessionID);

            GC.KeepAlive(this);

            return Result;
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets the cleanup observe corrupted-state
        /// exceptions raised by native code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeOthers();
            }
            else
            {
                DisposeOthersThis();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// SuppressFinalize comes after Dispose(true), so the finalizer does not repeat cleanup
        /// that has already run.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
