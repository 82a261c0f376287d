using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ixdalin.Omneo.Helpers.Tftp
{
    /// <summary>
    /// A read-only TFTP server (RFC 1350) for files held in memory: read requests in octet mode,
    /// with the options blksize (RFC 2348), tsize (RFC 2349) and timeout (RFC 2349) negotiated
    /// through an option acknowledgement (RFC 2347). Each read runs as a session on its own
    /// thread and port, up to the number of handlers given to Initialize; block numbers roll over
    /// after 65535, so files larger than 65535 blocks are served too.
    /// </summary>
    public class TftpServer : BaseClass
    {
        private const ushort OPCODE_RRQ = 1;
        private const ushort OPCODE_WRQ = 2;
        private const ushort OPCODE_DATA = 3;
        private const ushort OPCODE_ACK = 4;
        private const ushort OPCODE_ERROR = 5;
        private const ushort OPCODE_OACK = 6;

        private const ushort ERROR_UNDEFINED = 0;
        private const ushort ERROR_FILE_NOT_FOUND = 1;
        private const ushort ERROR_ILLEGAL_OPERATION = 4;
        private const ushort ERROR_UNKNOWN_TRANSFER_ID = 5;

        private const int DEFAULT_BLOCK_SIZE = 512;
        private const int MIN_BLOCK_SIZE = 8;
        private const int MAX_BLOCK_SIZE = 65464;
        private const int DEFAULT_TIMEOUT_SECONDS = 5;
        private const int MAX_RETRIES = 5;

        private readonly Socket m_socket;
        private readonly Dictionary<string, byte[]> m_data = new Dictionary<string, byte[]>();
        private readonly List<Socket> m_sessionSockets = new List<Socket>();
        private Thread m_listenThread;
        private int m_maxNrHandlers;
        private byte m_progressInterval;
        private volatile bool m_tearingDown;

        /// <summary>
        /// Binds the server socket to localAddress and port (0 picks a free port).
        /// </summary>
        /// <exception cref="SocketException">The address or port can't be bound.</exception>
        public TftpServer(IPAddress localAddress, int port)
        {
            m_socket = new Socket(localAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            m_socket.Bind(new IPEndPoint(localAddress, port));
        }

        /// <summary>
        /// Progress of a session, raised each time it passes another progress interval.
        /// </summary>
        public event EventHandler<TftpProgressEventArgs> SessionProgress;

        /// <summary>
        /// End of a session, successful or not.
        /// </summary>
        public event EventHandler<TftpFinishedEventArgs> SessionFinished;

        /// <summary>
        /// Gets the address and port the server listens on.
        /// </summary>
        public IPEndPoint LocalEndPoint
        {
            get { return (IPEndPoint)m_socket.LocalEndPoint; }
        }

        /// <summary>
        /// Starts serving read requests.
        /// </summary>
        /// <param name="maxNrHandlers">Sessions that may run at once; further requests get an error.</param>
        /// <param name="progressInterval">Percentage between two SessionProgress events.</param>
        public void Initialize(int maxNrHandlers, byte progressInterval)
        {
            if (maxNrHandlers < 1)
            {
                throw new ArgumentOutOfRangeException("maxNrHandlers");
            }
            m_maxNrHandlers = maxNrHandlers;
            m_progressInterval = Math.Max((byte)1, progressInterval);

            m_listenThread = new Thread(this.Listen);
            m_listenThread.Name = "TftpServer " + this.LocalEndPoint;
            m_listenThread.IsBackground = true;
            m_listenThread.Start();
        }

        /// <summary>
        /// Offers data under fileName; an earlier file of that name is replaced.
        /// </summary>
        /// <returns>False when the name or data is missing.</returns>
        public bool AddData(string fileName, byte[] data)
        {
            if (string.IsNullOrEmpty(fileName) || data == null)
            {
                return false;
            }
            lock (m_data)
            {
                m_data[fileName] = data;
            }
            return true;
        }

        /// <summary>
        /// Stops offering fileName; sessions already reading it go on.
        /// </summary>
        public void RemoveData(string fileName)
        {
            lock (m_data)
            {
                m_data.Remove(fileName);
            }
        }

        /// <summary>
        /// Stops offering any file.
        /// </summary>
        public void ClearAllData()
        {
            lock (m_data)
            {
                m_data.Clear();
            }
        }

        /// <summary>
        /// Closes the server socket and the sockets of running sessions, which end as Aborted.
        /// </summary>
        public void Teardown()
        {
            m_tearingDown = true;
            m_socket.Close();
            lock (m_sessionSockets)
            {
                foreach (Socket sessionSocket in m_sessionSockets)
                {
                    sessionSocket.Close();
                }
            }
            if (m_listenThread != null && m_listenThread != Thread.CurrentThread)
            {
                m_listenThread.Join();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!Disposed && disposing && !m_tearingDown)
            {
                this.Teardown();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Listener thread: hands each read request to a session thread until Teardown.
        /// </summary>
        private void Listen()
        {
            byte[] buffer = new byte[MAX_BLOCK_SIZE + 4];
            while (!m_tearingDown)
            {
                EndPoint remote = new IPEndPoint(m_socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                int length;
                try
                {
                    length = m_socket.ReceiveFrom(buffer, ref remote);
                }
                catch (SocketException)
                {
                    // ICMP port unreachable from an earlier peer, or the socket is closing
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }

                ushort opcode = length >= 2 ? (ushort)((buffer[0] << 8) | buffer[1]) : (ushort)0;
                if (opcode != OPCODE_RRQ)
                {
                    this.SendError(m_socket, remote, ERROR_ILLEGAL_OPERATION, "Only read requests are served");
                    continue;
                }

                string[] fields = Encoding.ASCII.GetString(buffer, 2, length - 2).TrimEnd('\0').Split('\0');
                Socket sessionSocket;
                lock (m_sessionSockets)
                {
                    if (m_sessionSockets.Count >= m_maxNrHandlers)
                    {
                        this.SendError(m_socket, remote, ERROR_UNDEFINED, "Too many sessions");
                        continue;
                    }
                    sessionSocket = new Socket(m_socket.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                    sessionSocket.Bind(new IPEndPoint(this.LocalEndPoint.Address, 0));
                    m_sessionSockets.Add(sessionSocket);
                }

                IPEndPoint client = (IPEndPoint)remote;
                Thread session = new Thread(() => this.RunSession(sessionSocket, client, fields));
                session.Name = "TftpServer session " + client;
                session.IsBackground = true;
                session.Start();
            }
        }

        /// <summary>
        /// One read session: checks the request, negotiates the options and sends the file.
        /// </summary>
        private void RunSession(Socket socket, IPEndPoint client, string[] fields)
        {
            string fileName = fields.Length > 0 ? fields[0] : string.Empty;
            TftpFinishedEventArgs.TftpFinishedState state;
            try
            {
                state = this.ServeRead(socket, client, fields, fileName);
            }
            catch (ObjectDisposedException)
            {
                state = TftpFinishedEventArgs.TftpFinishedState.Aborted;
            }
            catch (SocketException)
            {
                state = m_tearingDown ? TftpFinishedEventArgs.TftpFinishedState.Aborted : TftpFinishedEventArgs.TftpFinishedState.TransferError;
            }
            finally
            {
                lock (m_sessionSockets)
                {
                    m_sessionSockets.Remove(socket);
                }
                socket.Close();
            }

            EventHandler<TftpFinishedEventArgs> finished = this.SessionFinished;
            if (finished != null)
            {
                finished(this, new TftpFinishedEventArgs(fileName, state));
            }
        }

        private TftpFinishedEventArgs.TftpFinishedState ServeRead(Socket socket, IPEndPoint client, string[] fields, string fileName)
        {
            if (fields.Length < 2 || !string.Equals(fields[1], "octet", StringComparison.OrdinalIgnoreCase))
            {
                this.SendError(socket, client, ERROR_ILLEGAL_OPERATION, "Only octet mode is served");
                return TftpFinishedEventArgs.TftpFinishedState.TransferError;
            }

            byte[] data;
            lock (m_data)
            {
                m_data.TryGetValue(fileName, out data);
            }
            if (data == null)
            {
                this.SendError(socket, client, ERROR_FILE_NOT_FOUND, "File not found");
                return TftpFinishedEventArgs.TftpFinishedState.FileNotFound;
            }

            // Options come as name/value pairs after the mode; unknown or bad ones are left out of
            // the acknowledgement (RFC 2347).
            int blockSize = DEFAULT_BLOCK_SIZE;
            int timeoutSeconds = DEFAULT_TIMEOUT_SECONDS;
            List<string> acknowledged = new List<string>();
            for (int i = 2; i + 1 < fields.Length; i += 2)
            {
                string option = fields[i].ToLowerInvariant();
                int value;
                if (!int.TryParse(fields[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    continue;
                }
                if (option == "blksize" && value >= MIN_BLOCK_SIZE)
                {
                    blockSize = Math.Min(value, MAX_BLOCK_SIZE);
                    acknowledged.Add(option);
                    acknowledged.Add(blockSize.ToString(CultureInfo.InvariantCulture));
                }
                else if (option == "tsize")
                {
                    acknowledged.Add(option);
                    acknowledged.Add(data.Length.ToString(CultureInfo.InvariantCulture));
                }
                else if (option == "timeout" && value >= 1 && value <= 255)
                {
                    timeoutSeconds = value;
                    acknowledged.Add(option);
                    acknowledged.Add(fields[i + 1]);
                }
            }
            socket.ReceiveTimeout = timeoutSeconds * 1000;

            if (acknowledged.Count > 0)
            {
                byte[] oack = Encoding.ASCII.GetBytes("\0\u0006" + string.Join("\0", acknowledged.ToArray()) + "\0");
                TftpFinishedEventArgs.TftpFinishedState? oackState = this.SendAndWaitForAck(socket, client, oack, 0);
                if (oackState.HasValue)
                {
                    return oackState.Value;
                }
            }

            int lastProgress = 0;
            long blockCount = data.Length / blockSize + 1;
            for (long block = 1; block <= blockCount; block++)
            {
                int offset = (int)((block - 1) * blockSize);
                int count = Math.Min(blockSize, data.Length - offset);
                byte[] packet = new byte[4 + count];
                packet[1] = (byte)OPCODE_DATA;
                packet[2] = (byte)(block >> 8);
                packet[3] = (byte)block;
                Buffer.BlockCopy(data, offset, packet, 4, count);

                TftpFinishedEventArgs.TftpFinishedState? blockState = this.SendAndWaitForAck(socket, client, packet, (ushort)block);
                if (blockState.HasValue)
                {
                    return blockState.Value;
                }

                int progress = data.Length == 0 ? 100 : (int)((long)(offset + count) * 100 / data.Length);
                if (progress >= lastProgress + m_progressInterval || (progress == 100 && lastProgress < 100))
                {
                    lastProgress = progress;
                    EventHandler<TftpProgressEventArgs> handler = this.SessionProgress;
                    if (handler != null)
                    {
                        handler(this, new TftpProgressEventArgs(fileName, progress));
                    }
                }
            }
            return TftpFinishedEventArgs.TftpFinishedState.NoError;
        }

        /// <summary>
        /// Sends packet and waits for the acknowledgement of block, sending it again after each
        /// timeout up to MAX_RETRIES times.
        /// </summary>
        /// <returns>Null when acknowledged, else how the session ends.</returns>
        private TftpFinishedEventArgs.TftpFinishedState? SendAndWaitForAck(Socket socket, IPEndPoint client, byte[] packet, ushort block)
        {
            byte[] buffer = new byte[MAX_BLOCK_SIZE + 4];
            for (int attempt = 0; attempt <= MAX_RETRIES; attempt++)
            {
                socket.SendTo(packet, client);
                while (true)
                {
                    EndPoint remote = new IPEndPoint(client.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                    int length;
                    try
                    {
                        length = socket.ReceiveFrom(buffer, ref remote);
                    }
                    catch (SocketException x)
                    {
                        if ((x.SocketErrorCode == SocketError.TimedOut || x.SocketErrorCode == SocketError.WouldBlock) && !m_tearingDown)
                        {
                            break;
                        }
                        throw;
                    }

                    if (!client.Equals(remote))
                    {
                        this.SendError(socket, remote, ERROR_UNKNOWN_TRANSFER_ID, "Unknown transfer ID");
                        continue;
                    }
                    ushort opcode = length >= 4 ? (ushort)((buffer[0] << 8) | buffer[1]) : (ushort)0;
                    if (opcode == OPCODE_ACK)
                    {
                        if ((ushort)((buffer[2] << 8) | buffer[3]) == block)
                        {
                            return null;
                        }
                        // an acknowledgement of an earlier block: keep waiting (RFC 1123 4.2.3.1)
                        continue;
                    }
                    if (opcode != OPCODE_ERROR)
                    {
                        this.SendError(socket, client, ERROR_ILLEGAL_OPERATION, "Illegal TFTP operation");
                    }
                    return TftpFinishedEventArgs.TftpFinishedState.TransferError;
                }
            }
            return TftpFinishedEventArgs.TftpFinishedState.Timeout;
        }

        private void SendError(Socket socket, EndPoint remote, ushort code, string message)
        {
            byte[] text = Encoding.ASCII.GetBytes(message);
            byte[] packet = new byte[5 + text.Length];
            packet[1] = (byte)OPCODE_ERROR;
            packet[2] = (byte)(code >> 8);
            packet[3] = (byte)code;
            Buffer.BlockCopy(text, 0, packet, 4, text.Length);
            try
            {
                socket.SendTo(packet, remote);
            }
            catch (SocketException)
            {
                // the peer is gone; nothing more to tell it
            }
        }
    }
}
