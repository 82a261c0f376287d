namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
    using System;
    using System.Net;
    using Ixdalin.Omneo.Helpers.Tftp;
    using Oca.HostInterface.Interfaces;

    /// <summary>
    /// TFTP server functionality
    /// </summary>
    internal class TftpServerHelper
    {
        #region Public Defines
        /// <summary>
        /// Maximum simultaneous tftp transfers that can be supported
        /// </summary>
        public const int MAXIMUM_NUMBER_HANDLERS = 100;

        #endregion

        #region Constructors
        /// <summary>
        /// The class only has static members, so it is never instantiated.
        /// </summary>
        private TftpServerHelper()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the server end point
        /// </summary>
        public static IPEndPoint ServerEndPoint
        {
            get
            {
                // This throws when no client holds the server, because m_server is null then.
                return m_server.LocalEndPoint;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start TFTP server for data transfers
        /// </summary>
        /// <param name="localIPAddress">Suggested local address</param>
        /// <param name="progressInterval">Progress event interval</param>
        /// <param name="port">Port the server listens on</param>
        /// <returns>True if start successful</returns>
        public static bool StartUsingServer(IPAddress localIPAddress, byte progressInterval, int port)
        {
            bool result = true;

            lock (m_locker)
            {
                // Only the first client creates the server; later callers share it and only raise
                // the count.
                if (m_activeClients == 0)
                {
                    if(localIPAddress != null)
                    {
                        try
                        {
                            m_server = new TftpServer(localIPAddress, port);
                            m_server.Initialize(MAXIMUM_NUMBER_HANDLERS, progressInterval);
                            OcfHostInterface.LogInfo("Started TFTP server on {0}:{1}", localIPAddress, m_server.LocalEndPoint?.Port );

                            // A server without a local end point is torn down at once, and the
                            // count is not raised, so a later call can try again.
                            if(ServerEndPoint != null)
                            {
                                m_activeClients++;

                                // The handlers are attached once per server, so each transfer
                                // raises the public events a single time.
                                m_server.SessionProgress += new EventHandler<TftpProgressEventArgs>(OnSessionProgress);
                                m_server.SessionFinished += new EventHandler<TftpFinishedEventArgs>(OnSessionFinished);
                            }
                            else
                            {
                                m_server.Teardown();
                                m_server = null;
                                result = false;
                            }
                        }
                        catch(System.Net.Sockets.SocketException e)
                        {
                            OcfHostInterface.LogError("Uhandled Socket Exception {0}", e.InnerException != null ? 
                                                                                       e.InnerException.Message.ToString() : 
                                                                                       e.Message.ToString(
                                                                                       )
                                                                                       );
                            // Initialize or the log call may fail after construction, so a partly
                            // built server is torn down here.
                            if (m_server != null)
                            {
                                m_server.Teardown();
                            }
                            m_server = null;
                            result = false;
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("No local IPv4 address found");
                        result = false;
                    }
                }
                else
                {
                    // Later callers increment the count without checking that the server still
                    // works, so every successful start must be paired with one stop.
                    m_activeClients++;
                }
            }
            return result;
        }

        /// <summary>
        /// Stop using the TFTP server; it is torn down when no client uses it anymore
        /// </summary>
        public static void StopUsingServer()
        {
            lock (m_locker)
            {
                // A stop with no matching start makes the unsigned count wrap around, and the
                // server is then never torn down.
                m_activeClients--;

                if (m_activeClients == 0)
                {
                    // The handlers are detached before teardown so no late event reaches a
                    // discarded server.
                    m_server.SessionFinished -= new EventHandler<TftpFinishedEventArgs>(OnSessionFinished);
                    m_server.SessionProgress -= new EventHandler<TftpProgressEventArgs>(OnSessionProgress);

                    // The end point is read here, before m_server is cleared.
                    OcfHostInterface.LogInfo("Stopping TFTP server on {0}", ServerEndPoint.ToString());
                    m_server.Teardown();
                    m_server = null;
                }
            }
        }

        /// <summary>
        /// Add a data transfer
        /// </summary>
        /// <param name="fileName">Name of data transfer</param>
        /// <param name="data">Data to transfer</param>
        /// <returns>True if data was added</returns>
        public static bool AddData(string fileName, byte[] data)
        {
            var result = false;

            // Data is ignored and false is returned while no client holds the server.
            if (m_server != null)
            {
                result = m_server.AddData(fileName, data);
            }
            return result;
        }

        /// <summary>
        /// Remove a data transfer
        /// </summary>
        /// <param name="fileName">Name of data transfer</param>
        public static void RemoveData(string fileName)
        {
            if (m_server != null)
            {
                m_server.RemoveData(fileName);
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Event raised for progress of tftp transaction
        /// </summary>
        public static event EventHandler<TftpProgressEventArgs> SessionProgress;

        /// <summary>
        /// Event raised for completion of tftp transaction - either success or failure
        /// </summary>
        public static event EventHandler<TftpFinishedEventArgs> SessionFinished;

        #endregion

        #region Private Methods
        private static void OnSessionProgress(object sender, TftpProgressEventArgs e)
        {
            // The event is checked for subscribers because raising one without any would throw.
            if (SessionProgress != null)
            {
                SessionProgress(sender, e);
            }
        }

        private static void OnSessionFinished(object sender, TftpFinishedEventArgs e)
        {
            if (SessionFinished != null)
            {
                SessionFinished(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// This lock guards both the client count and creating or tearing down the server.
        /// </summary>
        private static object m_locker = new object();

        /// <summary>
        /// Number of clients using the server
        /// </summary>
        private static uint m_activeClients = 0;

        /// <summary>
        /// The TFTP server
        /// </summary>
        private static TftpServer m_server = null;
    }
}
