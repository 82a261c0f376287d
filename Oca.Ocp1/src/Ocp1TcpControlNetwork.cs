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
    public partial class Ocp1TcpControlNetwork :
               OcaControlNetwork,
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
                OcaUint16 Result = (OcaUint16)global::OcaNative.NativeOcp1TcpControlNetwork.GetUdpNotificationSocketPort(Native);

                // KeepAlive keeps the finalizer from running Dispose(false) and freeing the native
                // object while the call is still in progress.
                GC.KeepAlive(this);
                GC.KeepAlive(this);

                return Result;
            }
        }

        /// <summary>
        /// Get the secure TCP listen port number.
        /// </summary>
        public unsafe OcaUint16 SecureListenSocketPort
        {
            get
            {
                OcaUint16 Result = (OcaUint16)global::OcaNative.NativeOcp1TcpControlNetwork.GetSecureListenSocketPort(Native);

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
                OcaUint16 Result = (OcaUint16)global::OcaNative.NativeOcp1TcpControlNetwork.GetInsecureListenSocketPort(Native);

                GC.KeepAlive(this);
                GC.KeepAlive(this);

                return Result;
            }
        }

        /// <summary>
        /// Get or set the maximum number of received UDP event messages processed
        /// in the main loop of the device before TCP traffic and commands are processed.
        /// This feature is to insure that when significant network jitter occurs to insure
        /// that TCP marked traffic is not blocked by a lot of UDP event traffic. According
        /// to section 5.10.3.5 of the OCP.1 specification, "a maximum of 100 messages in a row
        /// should be read if available from the UDP socket if a correspponding TCP message is not
        /// found." The value should be between 1 and 255.
        /// </summary>
        public unsafe OcaUint8 MaximumReceivedUdpEventMessagesProcessed
        {
            // The native getter returns a plain byte, which is wrapped as OcaUint8 only after the
            // keep-alive calls.
            get
            {
                byte Result = global::OcaNative.NativeOcp1TcpControlNetwork.GetMaximumReceivedUdpEventMessagesProcessed(Native);

                GC.KeepAlive(this);
                GC.KeepAlive(this);

                return (OcaUint8)Result;
            }

            set
            {
                // Zero is rejected here, before any native call, so the device is never told to
                // process no UDP messages per loop. Any value from 1 to 255 is passed through
                // unchanged.
                if ((OcaUint8)(byte)0 == value)
                {
                    throw new ArgumentOutOfRangeException("value", "The value should be at least 1");
                }

                // The byte cast cannot overflow, because OcaUint8 already limits the value to the
                // range 0 to 255.
                global::OcaNative.NativeOcp1TcpControlNetwork.SetMaximumReceivedUdpEventMessagesProcessed(Native, (byte)value);

                GC.KeepAlive(this);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The native handle starts as zero; the wrapper has no native object until something else
        /// assigns one.
        /// </summary>
        protected unsafe Ocp1TcpControlNetwork() : base()
        {
            m_bDisposed = false;
            m_native = IntPtr.Zero;
        }

        /// <summary>
        /// The finalizer passes false, so only DisposeOthersThis runs. That skips the m_bDisposed
        /// guard, which matters only for explicit disposal.
        /// </summary>
        ~Ocp1TcpControlNetwork()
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
            // The port is passed to the native call as a ushort, so any 16-bit value reaches the
            // device; the success of the open is reported only through the returned boolean.
            bool Result = global::OcaNative.NativeOcp1TcpControlNetwork.OpenUdpNotificationSocket(Native, (ushort)port);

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
            bool Result = global::OcaNative.NativeOcp1TcpControlNetwork.CloseUdpNotificationSocket(Native);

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

            bool Result = global::OcaNative.NativeOcp1TcpControlNetwork.JoinUdpNotificationMulticastGroup(Native, address);

            // The address is kept alive as well as this object, because the native call receives
            // it by reference.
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

            bool Result = global::OcaNative.NativeOcp1TcpControlNetwork.LeaveUdpNotificationMulticastGroup(Native, address);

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
            // it, unlike the other members.
            OcaBoolean Result = (OcaBoolean)global::OcaNative.NativeOcp1TcpControlNetwork.IsSessionIDValid(Native, (ushort)sessionID);

            GC.KeepAlive(this);

            return Result;
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets the cleanup observe corrupted-state
        /// exceptions raised by native code during disposal.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true means explicit disposal, which goes through the once-only guard; false means
            // the finalizer path.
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
        /// SuppressFinalize comes after Dispose(true), so the finalizer cannot repeat cleanup that
        /// has already run.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
