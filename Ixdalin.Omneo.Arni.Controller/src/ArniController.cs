namespace Ixdalin.Omneo.Arni.Controller
{
    using Ixdalin.Omneo.Arni.Interfaces;
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Controller for device.
    /// </summary>
    public sealed class ArniController : Ixdalin.Omneo.Helpers.BaseClass, IArniController
    {
        #region Private fields

        /// <summary>
        /// Object number of the network object.
        /// </summary>
        private Oca.Occ.DataTypes.Framework.OcaONo m_networkONo;

        /// <summary>
        /// Dictionary of ARNIs.
        /// </summary>
        private Dictionary<string, ArniDevice> m_arniDevices;

        #endregion // Private fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of ArniController class.
        /// </summary>
        /// <param name="networkONo">Object number of ArniSettings object.</param>
        public ArniController(Oca.Occ.DataTypes.Framework.OcaONo networkONo)
        {
            m_networkONo = networkONo;
            m_arniDevices = new Dictionary<string, ArniDevice>();
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// Gets the object number of the ArniSettings object.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaONo NetworkONo
        {
            get { return m_networkONo; }
        }

        /// <summary>
        /// Registers device to communicated with a device.
        /// </summary>
        /// <param name="host">Ip address.</param>
        public void RegisterDevice(string host)
        {
            // The lock on the dictionary makes registration, lookup and removal of a host atomic,
            // so two callers for the same host cannot both create a device; a duplicate
            // registration is ignored and keeps the existing device.
            lock (m_arniDevices)
            {
                if (!m_arniDevices.ContainsKey(host))
                {
                    ArniDevice arni = new ArniDevice(m_networkONo, host);
                    // The handler is attached before Initialize starts the reconnect thread, so
                    // the first connection state raised by that thread is not lost.
                    arni.DeviceConnectionChanged += OnDeviceConnectionChanged;
                    arni.Initialize();

                    m_arniDevices.Add(host, arni);
                }
            }
        }

        /// <summary>
        /// Unregisters device stop communication with a device.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        public void UnregisterDevice(string host)
        {
            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    // Detaching first keeps the caller from hearing the Disconnected event that
                    // Teardown raises while the device is being removed.
                    m_arniDevices[host].DeviceConnectionChanged -= OnDeviceConnectionChanged;
                    // Teardown runs before Dispose because it stops the reconnect thread and
                    // closes the connection; it blocks on the thread join while this lock is held,
                    // up to one sleep interval of about half a second.
                    m_arniDevices[host].Teardown();
                    m_arniDevices[host].Dispose();
                    m_arniDevices.Remove(host);
                }
            }
        }

        /// <summary>
        /// Request all ARNI settings.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <returns>The current ARNI settings of the device.</returns>
        public ArniConfiguration ReadArniConfig(string host)
        {
            // An unknown host yields null rather than an exception; callers must treat null as
            // "not registered or not readable".
            ArniConfiguration arniConfiguration = null;

            lock (m_arniDevices)
            {
                // The device read runs under the controller lock, so a slow read on one host
                // delays every other host's calls until it returns.
                if (m_arniDevices.ContainsKey(host))
                {
                    // fetch the ARNI settings from current device.
                    arniConfiguration = m_arniDevices[host].ReadConfiguration();
                }
            }

            return arniConfiguration;
        }

        /// <summary>
        /// Write ARNI settings.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <param name="config">ARNI configuration.</param>
        /// <returns>Returns a boolean indicating the result of writing the ARNI settings.</returns>
        public bool WriteArniConfig(string host, ArniConfiguration config)
        {
            // False covers both an unregistered host and a failed write; the caller cannot tell
            // the two apart.
            bool bWrite = false;

            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    // write the ARNI settings to current device.
                    bWrite = m_arniDevices[host].WriteConfiguration(config);
                }
            }

            return bWrite;
        }

        /// <summary>
        /// Configure the CARP service of redundancy.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <param name="enabled">Indicating whether the CARP in enabled.</param>
        /// <param name="virtualHostId">Virual host id.</param>
        /// <param name="sharedIp">Shared IP address.</param>
        /// <returns>True if succeed, and false if fail.</returns>
        public bool ConfigureCarp(string host, bool enabled, ushort virtualHostId, string sharedIp)
        {
            bool writeCarp = false;

            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    // The device updates its cached configuration only when the write succeeds, so
                    // a later ReadArniConfig reflects these values without a round trip.
                    writeCarp = m_arniDevices[host].WriteCarp(enabled, virtualHostId, sharedIp);
                }
            }

            return writeCarp;
        }

        /// <summary>
        /// Gets the unicast device IP addresses on the current ARNI.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <returns>Unicast device IP addresses on the current ARNI.</returns>
        public UnicastDevices GetUnicastDevices(string host)
        {
            // An unregistered host returns an empty object rather than null, unlike
            // ReadArniConfig.
            UnicastDevices unicastDevices = new UnicastDevices();

            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    unicastDevices = m_arniDevices[host].GetUnicastDevices();
                }
            }

            return unicastDevices;
        }

        /// <summary>
        /// Gets subdomains for the ARNI.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <returns>Subdomians for the ARNI.</returns>
        public ReadOnlyCollection<Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain> GetSubdomains(string host)
        {
            // An empty read-only list is returned for an unregistered host so callers can
            // enumerate the result without a null check.
            ReadOnlyCollection<Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain> subdomains = new List<Ixdalin.Omneo.DataTypes.OmneoDnsSubdomain>().AsReadOnly();

            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    subdomains = m_arniDevices[host].GetSubdomains();
                }
            }

            return subdomains;
        }

        /// <summary>
        /// Sent a diagnostic command for resetting the ARNI device to its factory default.
        /// </summary>
        /// <param name="host">Device IP address.</param>
        /// <returns>a boolean indicating the result of the sent command.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "m_arniDevices")]
        public bool ResetToDefault(string host)
        {
            // False means either the host is not registered or the device reported failure.
            bool resetToDefault = false;

            lock (m_arniDevices)
            {
                if (m_arniDevices.ContainsKey(host))
                {
                    resetToDefault = m_arniDevices[host].ResetToDefault();
                }
            }

            return resetToDefault;
        }

        #endregion Public Methods

        #region Event Handlers

        /// <summary>
        /// Connection state is changed event.
        /// </summary>
        public event EventHandler<ArniDeviceConnectionChangedEventArgs> DeviceConnectionChanged;

        /// <summary>
        /// Event to notify that a device connection status has changed.
        /// </summary>
        /// <param name="sender">The object issues this event.</param>
        /// <param name="e">Mnemonic and the current state of a device.</param>
        private void OnDeviceConnectionChanged(object sender, ArniDeviceConnectionChangedEventArgs e)
        {
            // The event is read twice, so a handler removed on another thread between the check
            // and the call can leave a null reference; handlers are raised on the reconnect thread
            // of the device, not the caller's thread.
            if (DeviceConnectionChanged != null)
            {
                DeviceConnectionChanged(sender, e);
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Releases the unmanaged resources used by the ArniController object and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources. </param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disposing twice is a no-op through the base class flag.
                if (!Disposed)
                {
                    if (disposing)
                    {
                        // dispose ARNIs.
                        foreach (ArniDevice arni in m_arniDevices.Values)
                        {
                            // Each device's reconnect thread is joined in turn, so disposal can
                            // take about half a second per registered device; handlers stay
                            // attached and may still receive Disconnected events during this.
                            arni.Teardown();
                            arni.Dispose();
                        }

                        // remove all the associated devices from the map.
                        m_arniDevices.Clear();
                    }
                }
            }
            finally
            {
                // The base disposal runs even if a device throws during teardown.
                base.Dispose(disposing);
            }
        }
    }
}
