namespace Ixdalin.Omneo.Arni.Controller
{
    using Ixdalin.Omneo.Arni.Interfaces;
    using Oca.Occ.DataTypes.Framework;
    using Oca.HostInterface.Interfaces;
    using System;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// This is the Arni wrapper class which handles Arni connection management.
    /// </summary>
    public sealed class ArniDevice : ArniDeviceBase
    {
        #region Constants

        /// <summary>
        /// Timeouts are in milliseconds; the reconnect loop checks every 500 ms and tries to
        /// connect every 10th pass, i.e. every 5 s.
        /// </summary>
        private const int CONNECTIONWAIT = 5000;
        private const int THREADINTERVAL = 500;
        private const int TEARDOWNTIME = 250;
        private const int SECURE_PORT_OFFSET = 1;

        #endregion // Constants

        #region Data

        private Thread m_connectionThread = null;
        private OcaONo m_networkONo;
        private string m_host = null;
        private bool m_bInitialized = false;

        /// <summary>
        /// Cached configuration.
        /// </summary>
        private ArniConfiguration m_cachedConfiguration = null;

        #endregion // Data

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ArniDevice class.
        /// </summary>
        /// <param name="networkONo">Object number for the OmneoNetwork object associated
        /// with this Arni device.</param>
        /// <param name="host">Host address for this Arni device.</param>
        public ArniDevice(OcaONo networkONo, string host)
        {
            m_networkONo = networkONo;
            m_host = host;
        }

        #endregion // Constructor

        /// <summary>
        /// Initializes an Arni device.
        /// </summary>
        public void Initialize()
        {
            // The flag is set before the thread starts because the loop exits as soon as it reads
            // false.
            m_bInitialized = true;

            // Kick off a worker thread to do the connection
            m_connectionThread = new Thread(DoConnect);
            m_connectionThread.Name = string.Format(
                CultureInfo.InvariantCulture,
                "Reconnect thread {0}",
                m_host);
            m_connectionThread.Start();
        }

        /// <summary>
        /// Teardown an Arni device.
        /// </summary>
        public void Teardown()
        {
            // Clearing the flag first lets the reconnect loop end after its current sleep, so the
            // join below returns within about one interval plus any connect attempt in progress.
            m_bInitialized = false;

            this.Disconnect();
            
            if (m_connectionThread != null)
            {
                m_connectionThread.Join();

                // It is not necessary to set the thread reference to null, however
                // since we no longer have an active connection thread, we'll do this
                // anyway to indicate the state.
                m_connectionThread = null;
            }
        }

        #region Configuration

        /// <summary>
        /// Gets the current Arni configurations.
        /// </summary>
        /// <returns>Configuration of the Arni device.</returns>
        public ArniConfiguration ReadConfiguration()
        {
            // use cached configuration if we have it else call ARNI
            if (m_cachedConfiguration == null)
            {
                // When nothing is cached, the device is queried directly; this also happens after
                // a disconnect clears the cache.
                m_cachedConfiguration = GetConfiguration();
            }

            if (m_cachedConfiguration != null)
            {
                // Return a copy of the configuration
                return m_cachedConfiguration.Clone();
            }

            // A failed read is treated as a lost connection, so the reconnect loop retries on its
            // next 5 s check.
            this.Disconnect();
            return null;
        }

        /// <summary>
        /// Set the current Arni configurations.
        /// </summary>
        /// <param name="arniConfiguration">Configuration to be written.</param>
        /// <returns>True if succeeded, and false otherwise.</returns>
        public bool WriteConfiguration(ArniConfiguration arniConfiguration)
        {
            if (arniConfiguration == null)
            {
                throw new System.ArgumentNullException("arniConfiguration");
            }

            // The previous cached configuration is passed along, which may be null if nothing has
            // been read yet.
            bool bResult = this.SetConfiguration(arniConfiguration, m_cachedConfiguration);

            if (bResult)
            {
                // Caching a clone keeps later changes to the caller's object out of the cache.
                m_cachedConfiguration = arniConfiguration.Clone();
            }
            else
            {
                this.Disconnect();
            }

            return bResult;
        }

        /// <summary>
        /// Set the CARP configurations.
        /// </summary>
        /// <param name="enabled">Indicating whether the CARP is enabled.</param>
        /// <param name="virtualHostId">Virtual host id.</param>
        /// <param name="sharedIp">Shared IP address.</param>
        /// <returns>True if succeeded, and false otherwise.</returns>
        public bool WriteCarp(bool enabled, ushort virtualHostId, string sharedIp)
        {
            bool bResult = this.ConfigureCarp(enabled, virtualHostId, sharedIp);

            if (bResult)
            {
                // The cache is patched only when present; if null, the next read fetches fresh
                // values from the device.
                if (m_cachedConfiguration != null)
                {
                    m_cachedConfiguration.RedundancyEnabled = enabled;
                    m_cachedConfiguration.VirtualHostId = virtualHostId;
                    m_cachedConfiguration.RedundancySharedIP = sharedIp;
                }
            }
            else
            {
                this.Disconnect();
            }

            return bResult;
        }

        #endregion // Configuration

        #region Private Methods

        /// <summary>
        /// The method which sends the connection request to the ARNI device.
        /// </summary>
        private void DoConnect()
        {
            int iLoop = 0;

            // Example: iLoop runs 0..9 with 500 ms sleeps, so a connect attempt happens at most
            // once per 10 passes, about every 5 s, and only while disconnected.
            while (m_bInitialized)
            {
                // Check the connection status every THREADINTERVAL * 10 (5 sec).
                if ((0 == iLoop) && (!this.Connected))
                {
                    ArniStatus status = Connect(m_networkONo, m_host);
                    if (ArniStatus.Connected == status)
                    {
                        // The configuration is fetched right after connecting so the cache is
                        // filled before listeners hear Connected.
                        m_cachedConfiguration = GetConfiguration();
                    }

                    this.SetConnectionState(status);
                }

                iLoop++;
                if (iLoop >= 10)
                {
                    iLoop = 0;
                }

                Thread.Sleep(THREADINTERVAL);
            }
        }

        /// <summary>
        /// Release all resources used.
        /// </summary>
        /// <param name="disposing">Flag indicating whether this is called from IDisposable.Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!Disposed)
                {
                    if (disposing)
                    {
                        // Dispose without Teardown still stops the reconnect thread, but it does
                        // not disconnect.
                        if (m_connectionThread != null)
                        {
                            m_bInitialized = false;

                            m_connectionThread.Join();

                            // It is not necessary to set the thread reference to null, however
                            // since we no longer have an active connection thread, we'll do this
                            // anyway to indicate the state, which may be needed by the Teardown
                            // method depending on how we have it implemented.
                            m_connectionThread = null;
                        }
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Set current connection state.
        /// </summary>
        /// <param name="newState">Current state of interest.</param>
        private void SetConnectionState(ArniStatus newState)
        {
            // Write the state change to the log
            OcfHostInterface.LogInfo("SetConnectionState host={0} state={1}", m_host, newState);

            // Raised from the reconnect thread or whatever thread caused the disconnect; the null
            // check and call read the event separately.
            if (DeviceConnectionChanged != null)
            {
                DeviceConnectionChanged(this, new ArniDeviceConnectionChangedEventArgs(m_host, newState));
            }
        }

        /// <param name="connected"></param>
        /// <summary>
        /// Event with information if connected.
        /// </summary>
        protected override void OnConnectionChanged(bool connected)
        {
            base.OnConnectionChanged(connected);

            if (!connected)
            {
                // Dropping the cache on disconnect forces the next read to query the device rather
                // than return stale settings.
                m_cachedConfiguration = null;
                SetConnectionState(ArniStatus.Disconnected);
            }
        }
        #endregion // Private Methods

        #region Event Handlers

        /// <summary>
        /// Device connection changed event.
        /// </summary>
        public event EventHandler<ArniDeviceConnectionChangedEventArgs> DeviceConnectionChanged;

        #endregion // Event Handlers

    }
}
