/*
 * Wraps the native command handler as a lazily created, process-wide instance through which the
 * proxies send OCP commands. Commands either run synchronously through Execute or are started
 * through Begin, which yields a handle; the native side later calls back, the instance raises
 * ResponseReceived with that handle, and EndSendCommandWithResponse fetches the status and output
 * bytes. Lost sessions come back through the same callback path as ConnectionLost. The two static
 * helpers convert between a uint and four big-endian bytes for the proxies' parameter blocks.
 */
using System;
using System.Runtime.CompilerServices;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.IBonjourServices;
using OcpNative = OcaNative.OcpNative;

namespace Ixdalin.CAP.OCP.IBonjourServices
{
    /// <summary>
    /// A DNS-SD service browser that a connection may use to find its device again.
    /// </summary>
    public interface IServiceBrowser
    {
    }
}

namespace Ixdalin.CAP.OCP
{
    public class ConnectionLostEventArgs : EventArgs
    {
        public SessionID SessionID { get; }

        internal ConnectionLostEventArgs(SessionID sessionID)
        {
            SessionID = sessionID;
        }
    }

    public class ResponseReceivedEventArgs : EventArgs
    {
        public uint Handle { get; }

        internal ResponseReceivedEventArgs(uint handle)
        {
            Handle = handle;
        }
    }

    /// <summary>
    /// The connection manager of the OCP client: it opens sessions to devices and carries the proxies'
    /// commands. Responses to commands started with Begin are announced by ResponseReceived with their
    /// handle; EndSendCommandWithResponse then collects them.
    /// </summary>
    public sealed class OcpCommandHandlerController
    {
        private static readonly object s_lock = new object();

        private static OcpCommandHandlerController s_instance;

        /// <summary>
        /// Held here so the native side's callbacks stay reachable.
        /// </summary>
        private readonly OcpNative.SessionCallback m_connectionLostCallback;

        private readonly OcpNative.ResponseCallback m_responseReceivedCallback;

        /// <summary>
        /// Synchronized makes adding and removing handlers lock on the instance; handlers run on
        /// whatever thread the native side calls back on.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<ConnectionLostEventArgs> ConnectionLost;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<ResponseReceivedEventArgs> ResponseReceived;

        /// <summary>
        /// The lock makes sure only one instance is made, so the native callbacks are registered
        /// once, on the first read of Instance.
        /// </summary>
        public static OcpCommandHandlerController Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (null == s_instance)
                    {
                        s_instance = new OcpCommandHandlerController();
                    }
                    return s_instance;
                }
            }
        }

        private OcpCommandHandlerController()
        {
            m_connectionLostCallback = new OcpNative.SessionCallback(OnConnectionLost);
            m_responseReceivedCallback = new OcpNative.ResponseCallback(OnResponseReceived);
            // The delegates are taken from the fields, so the function pointers handed over stay
            // backed by objects this instance keeps.
            OcpNative.OcpCommandHandlerController_SetCallbacks(m_connectionLostCallback, m_responseReceivedCallback);
        }

        /// <summary>
        /// Opens a session to the device at host and port. Returns SessionID.INVALID when the device
        /// cannot be reached.
        /// </summary>
        public SessionID Connect(string hostOrIpAddress, ushort port, bool secure, bool keepAlive, IServiceBrowser serviceBrowser)
        {
            // A null host throws before any native call is made.
            if (null == hostOrIpAddress)
            {
                throw new ArgumentNullException("hostOrIpAddress");
            }
            // The native ushort becomes a SessionID; 0 equals SessionID.INVALID.
            return (SessionID)OcpNative.OcpCommandHandlerController_Connect(hostOrIpAddress, port, secure);
        }

        public bool Disconnect(SessionID sessionID)
        {
            // The SessionID goes to the native call through its implicit ushort conversion.
            return OcpNative.OcpCommandHandlerController_Disconnect(sessionID);
        }

        public bool IsSessionIDValid(SessionID sessionID)
        {
            return OcpNative.OcpCommandHandlerController_IsSessionIDValid(sessionID);
        }

        /// <summary>
        /// Sends a command without waiting for its response; returns whether it was sent.
        /// </summary>
        public bool SendCommand(SessionID sessionID, OcpONo targetONo, OcpMethodID methodID, byte[] inputParams)
        {
            uint handle;
            // The handle from Begin is thrown away, so the response can only be seen as a
            // ResponseReceived event whose handle the caller never got.
            return Begin(sessionID, targetONo, methodID, inputParams, out handle);
        }

        public OcpStatus SendCommandWithResponse(SessionID sessionID, OcpONo targetONo, OcpMethodID methodID, byte[] inputParams, out byte[] outputParams)
        {
            if (null == methodID)
            {
                throw new ArgumentNullException("methodID");
            }
            // Blocks until the native Execute returns; the class path is passed as a copy and the
            // native status number is cast to OcpStatus.
            return (OcpStatus)OcpNative.OcpCommandHandlerController_Execute(sessionID, targetONo, methodID.ClassID.GetFields(), methodID.MethodIndex, inputParams, out outputParams);
        }

        public bool BeginSendCommandWithResponse(SessionID sessionID, OcpONo targetONo, OcpMethodID methodID, byte[] inputParams, IntPtr context, out uint handle)
        {
            return Begin(sessionID, targetONo, methodID, inputParams, out handle);
        }

        public OcpStatus EndSendCommandWithResponse(uint handle, out byte[] outputParams)
        {
            // Takes the handle from ResponseReceived or from the Begin call and yields the status
            // and the response's output bytes.
            return (OcpStatus)OcpNative.OcpCommandHandlerController_End(handle, out outputParams);
        }

        /// <summary>
        /// Shared by SendCommand and BeginSendCommandWithResponse; the null check on methodID runs
        /// before its class path is read.
        /// </summary>
        private bool Begin(SessionID sessionID, OcpONo targetONo, OcpMethodID methodID, byte[] inputParams, out uint handle)
        {
            if (null == methodID)
            {
                throw new ArgumentNullException("methodID");
            }
            return OcpNative.OcpCommandHandlerController_Begin(sessionID, targetONo, methodID.ClassID.GetFields(), methodID.MethodIndex, inputParams, out handle);
        }

        private void OnConnectionLost(ushort sessionID)
        {
            // With no handlers subscribed the ?. skips the call, so the event is dropped.
            ConnectionLost?.Invoke(this, new ConnectionLostEventArgs((SessionID)sessionID));
        }

        private void OnResponseReceived(uint handle)
        {
            ResponseReceived?.Invoke(this, new ResponseReceivedEventArgs(handle));
        }

        /// <summary>
        /// Most significant byte first: 258 gives {0, 0, 1, 2}.
        /// </summary>
        internal static byte[] ToBigEndian(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// Reads four bytes starting at offset, most significant first, so data must hold offset+4
        /// bytes or indexing throws; {0, 0, 1, 2} at offset 0 gives 258.
        /// </summary>
        internal static uint FromBigEndian(byte[] data, int offset)
        {
            return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
