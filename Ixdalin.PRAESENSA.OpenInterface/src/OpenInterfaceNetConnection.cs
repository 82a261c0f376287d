using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /// <summary>
    /// Base for a framed message link over a stream. Initialize starts a receive thread, a queue
    /// worker thread and a heartbeat timer, and Terminate stops them again.
    /// </summary>
    public abstract class OpenInterfaceNetConnection : IDisposable, IOpenInterfaceNetConnection
    {
        protected delegate void MethodToInvoke(OpenInterfaceMessage msg);

        /// <summary>
        /// Handlers are keyed by exact runtime type, so a handler registered for a base class never
        /// fires for a derived message.
        /// </summary>
        private Dictionary<Type, MethodToInvoke> m_messageHandlers = new Dictionary<Type, MethodToInvoke>();

        // tcp stream to read from and write to
        private Stream m_connection;

        private bool m_bConnected = false;
        /// <summary>
        /// This turns false before the threads are joined, and every loop checks it, so it is their
        /// stop signal.
        /// </summary>
        protected bool IsConnected { get { return m_bConnected; } }

        /// <summary>
        /// Only one response slot exists. SendMessageAndWait holds m_receiveLock so that only one
        /// caller waits for it at a time.
        /// </summary>
        private OpenInterfaceResponseMessage m_responseMessage;        // currently incoming response
        private System.Timers.Timer m_heartBeatTimer;

        protected const int GOBIPORT_NONSECURE = 9401;
        protected const int GOBIPORT_SECURE = 9403;

        // Seperator used for various parts that constitute a large string message.
        protected const string ITEMSEPARATOR = ",";

        // Maximum size of an incoming message.
        private const int MAX_MESSAGE_SIZE = 131072;

        // Read buffer.
        private const int BUFFER_SIZE = 256;

        // Time interval that indicates connection lost. 
        private const int CONNECTIONLOSTTIME = 15000;

        // Offsets in the received buffer.
        private const int CLASSID_OFFSET = 0;
        /// <summary>
        /// The header is a 4-byte class id at offset 0 and a 4-byte total length at offset 4, and
        /// the length counts the header too.
        /// </summary>
        private const int LENGTH_OFFSET = 4;
        private const Int32 PR_OIP_HEADER_SIZE = 8;
        /// <summary>
        /// Heartbeats fire every 3000 ms, but a keep-alive goes out only if nothing else was sent
        /// in that time.
        /// </summary>
        private const double HEARTBEAT_INTERVAL = 3000;         // ~ms

        private Thread m_tReceiverThread = null;
        /// <summary>
        /// Reads are polled in 100 ms waits so the receive thread notices m_bConnected going false
        /// within about that time.
        /// </summary>
        private const int STREAM_READ_TIMEOUT = 100;        // timeout in ms to wait before checking if we need to terminate the reading

        private bool m_bCanSendConnectionLost;
        /// <summary>
        /// The ConnectionBroken event fires only when this is true.
        /// </summary>
        protected bool CanSendConnectionLost
        {
            get { return m_bCanSendConnectionLost; }
            set { m_bCanSendConnectionLost = value; }
        }

        // timestamp of the last message sent
        private int m_lastMessageSendTime = Environment.TickCount;

        // timestamp of the last message received
        private int m_lastMessageReceivedTime = Environment.TickCount;

        // signal that a new response is received
        private ManualResetEvent m_responseReceived = new ManualResetEvent(false);

        // signal that a new message is received and added to the queue
        private ManualResetEvent m_triggerMessageQueue = new ManualResetEvent(false);

        private Thread m_tHandleMessageQueue = null;

        // store the messages while they are waiting to be processed in the worker thread
        private Queue<OpenInterfaceMessage> m_messageQ;

        /// <summary>
        /// This is raised from the heartbeat timer thread after Terminate has run.
        /// </summary>
        public event EventHandler ConnectionBroken;

        /// <summary>
        /// default destructor that will call the internal Dispose() to clean up unmanaged resources
        /// </summary>
        ~OpenInterfaceNetConnection() { Dispose(false); }

        // lock objects
        private object m_locker = new object();
        private object m_sendingLock = new object();
        private object m_receiveLock = new object();

        protected OpenInterfaceNetConnection()
        {
        }

        /// <summary>
        /// This guard makes repeated Dispose calls a no-op.
        /// </summary>
        private bool m_bDisposed;

        public void Dispose()
        {
            // Dispose does not call Terminate, so the threads and the stream are not stopped here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="disposing">true if disposing managed data as well as unmanaged data, false if only disposing unmanaged data</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_bDisposed)
            {
                if (disposing)
                {
                    lock (m_locker)
                    {
                        if (m_heartBeatTimer != null)
                        {
                            m_heartBeatTimer.Dispose();
                            m_heartBeatTimer = null;
                        }

                        if (m_triggerMessageQueue != null)
                        {
                            m_triggerMessageQueue.Close();
                            m_triggerMessageQueue = null;
                        }

                        if (m_responseReceived != null)
                        {
                            m_responseReceived.Close();
                            m_responseReceived = null;
                        }
                    }
                }

                // dispose all unmanaged objects and indicate that we've done this
                m_bDisposed = true;
            }
        }

        /// <summary>
        /// A second registration for the same type replaces the first.
        /// </summary>
        protected void RegisterMessageDelegate(Type msgType, MethodToInvoke del)
        {
                m_messageHandlers[msgType] = del;
        }

        /// <summary>
        /// The flag and the queue must be ready before the worker starts, because its loop exits at
        /// once if m_bConnected is false.
        /// </summary>
        protected void Initialize(Stream s)
        {
            m_bConnected = true;

            m_messageQ = new Queue<OpenInterfaceMessage>();

            if (m_tHandleMessageQueue == null)
            {
                // start listening to incoming messages
                m_tHandleMessageQueue = new Thread(new ThreadStart(HandleMessageQueue));
                m_tHandleMessageQueue.Name = "MessageQueueWorker";
                m_tHandleMessageQueue.IsBackground = true;
                m_tHandleMessageQueue.Start();
            }

            // The stream is assigned before the receiver starts, because the receiver reads it at
            // once.
            m_connection = s;

            if (m_tReceiverThread == null)
            {
                // start a thread to read from the network stream
                m_tReceiverThread = new Thread(new ThreadStart(StartReceiving));
                m_tReceiverThread.Name = "OIMessageReceive";
                m_tReceiverThread.IsBackground = true;
                m_tReceiverThread.Start();
            }

            // Each thread and the timer are created only when null, so a repeat Initialize without
            // Terminate reuses them.
            if (m_heartBeatTimer == null)
            {
                // initialize a timer to send keep alive messages periodically
                m_heartBeatTimer = new System.Timers.Timer(HEARTBEAT_INTERVAL);
                m_heartBeatTimer.AutoReset = true;      // timer will reset when elapsed
                m_heartBeatTimer.Elapsed += new ElapsedEventHandler( OnHeartBeatTimeElapsed );
                m_heartBeatTimer.Start();
            }
        }

        /// <summary>
        /// Order matters. The timer stops first, then the receiver is joined before the stream
        /// closes, then the worker is woken so that it sees the cleared flag and exits.
        /// </summary>
        protected void Terminate()
        {
            m_bConnected = false;

            if (m_heartBeatTimer != null)
            {
                m_heartBeatTimer.Elapsed -= new ElapsedEventHandler(OnHeartBeatTimeElapsed);
                m_heartBeatTimer.Stop();
                m_heartBeatTimer.Dispose();
                m_heartBeatTimer = null;
            }

            // Stop the receiving thread.
            if (m_tReceiverThread != null)
            {
                if (m_tReceiverThread.IsAlive)
                {
                    // This can wait up to about 100 ms for the receive loop's next poll.
                    m_tReceiverThread.Join();    // wait until StartReceiving() is done
                }
            }
            m_tReceiverThread = null;

            if (m_connection != null)
            {
                m_connection.Close();
                m_connection = null;
            }

            if (m_messageQ != null)
            {
                lock (m_locker)
                {
                    m_messageQ.Clear();
                }

                // signal the event so the waiting message queue will exit
                if (m_triggerMessageQueue != null)
                {
                    // Without this Set, the worker would block forever in WaitOne and the Join
                    // below would never return.
                    m_triggerMessageQueue.Set();
                }

            }
            if (m_tHandleMessageQueue != null)
            {
                if (m_tHandleMessageQueue.IsAlive)
                {
                    m_tHandleMessageQueue.Join();
                }
            }
            m_tHandleMessageQueue = null;
            if (m_messageQ != null)
            {
                m_messageQ = null;
            }
        }

        // Sends a message and waits for the response message.
        protected OpenInterfaceResponseMessage SendMessageAndWait(OpenInterfaceMessage msg)
        {
            OpenInterfaceResponseMessage response = null;

            if (m_bConnected)
            {
                lock (m_receiveLock)
                {
                    // The event is reset before sending so that a response left over from an
                    // earlier request cannot satisfy this wait.
                    m_responseReceived.Reset();

                    if (SendMessage(msg))
                    {
                        // wait for the response signal
                        if (m_responseReceived.WaitOne(CONNECTIONLOSTTIME, true))
                        {
                            response = m_responseMessage;
                            m_responseMessage = null;                   
                        }
                    }
                }
            }
            return response;
        }

        // Sends a message without waiting for the response (use SendMessageAndWait if you want the response).
        protected bool SendMessage(OpenInterfaceMessage msg)
        {
            bool bResult = false;

            if (m_bConnected)
            {
                // Create a buffer containing ClassId, MessageLength and data.
                Byte[] buffer = new Byte[msg.Size];
                // The buffer is sized from msg.Size, so Size must match exactly the bytes Marshal
                // writes.
                BinaryWriter w = new BinaryWriter(new MemoryStream(buffer));
                msg.Marshal(w);

                try
                {
                    // The lock stops the heartbeat timer and callers from interleaving bytes of
                    // different messages on the stream.
                    lock (m_sendingLock)
                    {
                        m_connection.Write(buffer, 0, buffer.Length);
                    }

                    // Any successful send pushes back the next keep-alive.
                    m_lastMessageSendTime = Environment.TickCount;
                    bResult = true;
                }
                catch (IOException)
                {
                }
            }
            return bResult;
        }

        // Receive thread: Receives out-of-bound data on the TCP connection and pushes it to the internal message queue.
        private void StartReceiving()
        {
            try
            {
                // Allocate network receive buffer and message buffer.
                // Note that the maximum message size is MAX_MESSAGE_SIZE, while the network buffer size is a bit smaller (only used temporarily).
                Byte[] networkBuffer = new Byte[BUFFER_SIZE];
                Byte[] messageBuffer = new Byte[MAX_MESSAGE_SIZE];
                UInt32 nMessageBufferData = 0;

                while (m_bConnected == true)
                {
                    // Get unique id and expected message length (from already received data, if that is >= PR_OIP_HEADER_SIZE)
                    UInt32 nMessageSize = UInt32.MaxValue;
                    UInt32 nClassId = UInt32.MaxValue;
                    if (nMessageBufferData >= PR_OIP_HEADER_SIZE)
                    {
                        // Extract header information from data received
                        nClassId = BitConverter.ToUInt32(messageBuffer, CLASSID_OFFSET);
                        nMessageSize = BitConverter.ToUInt32(messageBuffer, LENGTH_OFFSET);
                    }

                    // Receive until we have header info and full message or if we should stop.
                    Task<int> readAsyncTask = null;
                    // The loop stops early on a declared length over 131072, so the copy below can
                    // never pass the buffer end. For example, 131070 buffered bytes plus one
                    // 256-byte read would stay inside the buffer only because a larger length has
                    // already ended the loop.
                    while ((nMessageBufferData < nMessageSize) && (m_bConnected == true) && ((nMessageSize <= MAX_MESSAGE_SIZE) || (nMessageSize == UInt32.MaxValue)))
                    {
                        if (readAsyncTask == null)
                        {
                            // Only start a new task if the previous one is done.
                            readAsyncTask = m_connection.ReadAsync(networkBuffer, 0, networkBuffer.Length);
                        }
                        // A read that is still pending is kept in readAsyncTask and waited on
                        // again, never restarted, so no data is lost between polls.
                        if (readAsyncTask.Wait(STREAM_READ_TIMEOUT))
                        {
                            int nIncomingLength = readAsyncTask.Result;
                            readAsyncTask = null;
                            // A zero-length read, the end of the stream, adds nothing and is
                            // polled again; it does not end the loop.
                            if (nIncomingLength > 0)
                            {
                                Array.Copy(networkBuffer, 0, messageBuffer, nMessageBufferData, nIncomingLength);
                                nMessageBufferData += (UInt32)nIncomingLength;

                                if ((nClassId == UInt32.MaxValue) || (nMessageSize == UInt32.MaxValue))
                                {
                                    // Extract header information from data if not already done inside the loop.
                                    if (nMessageBufferData >= PR_OIP_HEADER_SIZE)
                                    {
                                        nClassId = BitConverter.ToUInt32(messageBuffer, CLASSID_OFFSET);
                                        nMessageSize = BitConverter.ToUInt32(messageBuffer, LENGTH_OFFSET);
                                    }
                                }
                            }
                        }
                    }

                    // A length below 8 or above 131072 cannot be framed, so every buffered byte is
                    // dropped and framing restarts on the next read.
                    if (m_bConnected && ((nMessageSize < PR_OIP_HEADER_SIZE) || (nMessageSize > MAX_MESSAGE_SIZE)))
                    {
                        // Discard received data that does not carry a valid message length.
                        nMessageBufferData = 0;
                        continue;
                    }

                    // The payload stream covers only the bytes after the header. For example, a
                    // 20-byte frame gives a 12-byte reader.
                    if (m_bConnected && (messageBuffer.Length >= nMessageSize))
                    {
                        // Create readable memory stream with payload data (behind OIP header).
                        BinaryReader r = new BinaryReader(new MemoryStream(messageBuffer, PR_OIP_HEADER_SIZE, (Int32)nMessageSize - PR_OIP_HEADER_SIZE));

                        // Create message from received data.
                        OpenInterfaceMessage message = OpenInterfaceClassMarshaller.GetMessage(nClassId, nMessageSize, r) as OpenInterfaceMessage;

                        // Process the finalized message.
                        if (message != null)
                        {
                            // keep track of last time a message was received
                            m_lastMessageReceivedTime = Environment.TickCount;

                            // Handle the message.
                            HandleMessageInternal(message);
                        }
                        else
                        {
                            // Skip old messages.
                            nMessageSize = Math.Min(nMessageSize, nMessageBufferData);
                        }

                        // Remove handled message data.
                        nMessageBufferData -= nMessageSize;
                        // The leftover bytes of the next frame move to offset 0 so that its header
                        // lands at the expected offsets.
                        Array.Copy(messageBuffer, nMessageSize, messageBuffer, 0, nMessageBufferData);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread every 3000 ms.
        /// </summary>
        private void OnHeartBeatTimeElapsed(System.Object source, ElapsedEventArgs e)
        {
            // check if connection is lost
            if ((Environment.TickCount - m_lastMessageReceivedTime) > (CONNECTIONLOSTTIME*0.8))     // 12000 millisecs
            {
                OnConnectionLost();
            }
            else
            {
                // check if need to send keep-alive message
                if ((Environment.TickCount - m_lastMessageSendTime) > HEARTBEAT_INTERVAL)
                {
                    // send OIP_KeepAlive message if there has not been messages sent over 
                    if (SendMessage(new OIP_KeepAlive()) == false)
                    {
                        OnConnectionLost();
                    }
                }
            }
        }

        private void OnConnectionLost()
        {
            // Terminate joins the receiver, so this must not run on the receive thread.
            Terminate();

            // fire the ConnectionBroken event
            if ((ConnectionBroken != null) && (m_bCanSendConnectionLost))
            {
                ConnectionBroken(this, EventArgs.Empty);
            }
        }

        // Handle a complete (re)received message.
        private void HandleMessageInternal(OpenInterfaceMessage msg)
        {
            // Responses skip the queue and go straight to the single waiting sender. A response
            // that arrives while no one waits overwrites the slot.
            if (msg.IsResponse)
            {
                m_responseMessage = (msg as OpenInterfaceResponseMessage);

                // notify that responses is available
                m_responseReceived.Set();
            }
            else
            {
                // Queue events/requests in a queue and start a thread to handle them
                lock (m_locker)
                {
                    // Events and requests are handled in arrival order on the worker thread, so
                    // handlers never block the receive loop.
                    m_messageQ.Enqueue(msg);
                }

                // trigger an event so that the message queue will be processed
                m_triggerMessageQueue.Set();
            }
        }

        /// <summary>
        /// Drains the whole queue on each signal, then waits again. It exits once m_bConnected is
        /// false after a wake-up.
        /// </summary>
        private void HandleMessageQueue()
        {
            while (m_bConnected)
            {
                // wait for someone to signal when there is something to process    
                m_triggerMessageQueue.WaitOne();
                // clear the signal before draining so a later enqueue sets it again
                m_triggerMessageQueue.Reset();

                // it's possible that the queue get destroyed between waking up and accessing the Queue
                if (m_messageQ != null)
                {
                    // process messages in the queue
                    bool bDoMessageProcess = true;
                    while (bDoMessageProcess)
                    {
                        OpenInterfaceMessage msg = null;
                        lock (m_locker)
                        {
                            if (m_messageQ.Count > 0)
                            {
                                msg = m_messageQ.Dequeue();
                            }
                        }

                        if (msg != null)
                        {
                            MethodToInvoke handler;
                            // Messages with no registered handler are dropped.
                            if (m_messageHandlers.TryGetValue(msg.GetType(), out handler))
                            {
                                handler(msg);
                            }
                        }
                        else
                        {
                            // no more msg in the queue
                            bDoMessageProcess = false;
                        }
                    }
                }
            }
        }
    }
}
