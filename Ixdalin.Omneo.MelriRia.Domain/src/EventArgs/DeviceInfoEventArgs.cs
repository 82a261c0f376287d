using System;
using System.Globalization;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Domain.EventArgs
{
    /// <summary>
    /// Custom event arguments for device added
    /// </summary>
    public class DeviceInfoEventArgs : System.EventArgs
    {
        /// <summary>
        /// Service is not null-checked here, so reading Unique throws when it is null or has a null
        /// host name.
        /// </summary>
        private Ocp1Service m_service;
        private bool m_added;
        private Guid m_deviceReferenceId;
        private bool m_updated = false;

        #region Properties

        /// <summary>
        /// The Omneo service that has been detected
        /// </summary>
        public Ocp1Service Service
        {
            get { return m_service; }
            set { m_service = value; }
        }

        /// <summary>
        /// Flag showing whether the device has been added
        /// </summary>
        public bool Added
        {
            get { return m_added; }
            set { m_added = value; }
        }

        /// <summary>
        /// Flag showing whether the device information has been updated
        /// </summary>
        public bool Updated
        {
            get { return m_updated; }
            set { m_updated = value; }
        }

        /// <summary>
        /// hash value based on the service's host name to distinguish it from other Omneo or Dante services
        /// </summary>
        public string Unique
        {
            // Computed on every read from the current service, so replacing Service changes the
            // result.
            get { return GetUnique(m_service.HostName); }
        }

        /// <summary>
        /// The service reference
        /// </summary>
        public Guid DeviceReferenceId
        {
            get { return m_deviceReferenceId; }
        }

        #endregion Properties

        #region Constructors

        public DeviceInfoEventArgs( Ocp1Service service, bool added, Guid deviceReferenceId )
        {
            m_service = service;
            m_added = added;
            m_deviceReferenceId = deviceReferenceId;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Produces the hash of the host name as uppercase hexadecimal, with no culture-specific
        /// formatting. Null throws ArgumentNullException. Distinct host names can share a hash, and
        /// string hash codes on .NET Framework are only stable within one runtime, so the value
        /// should not be persisted or compared across processes.
        /// </summary>
        public static string GetUnique( string hostName )
        {
            if (hostName == null) { throw new ArgumentNullException("hostName"); }
            return hostName.GetHashCode().ToString("X", CultureInfo.InvariantCulture);
        }

        #endregion Public Methods
    }


    /// <summary>
    /// Custom event arguments for Dante device added
    /// </summary>
    public class DanteDeviceInfoEventArgs : DeviceInfoEventArgs
    {
        /// <summary>
        /// Kept alongside the base data so handlers can reach the browser that reported the device.
        /// </summary>
        private Ocp1ServiceBrowser m_browser;

        #region Properties

        /// <summary>
        /// The Dante service browser that triggered the event
        /// </summary>
        public Ocp1ServiceBrowser ServiceBrowser
        {
            get { return m_browser; }
        }

        #endregion Properties

        #region Constructors

        public DanteDeviceInfoEventArgs(Ocp1Service service, bool added, Ocp1ServiceBrowser browser, Guid deviceReference)
            : base(service, added, deviceReference)
        {
            m_browser = browser;
        }

        #endregion Constructors
    }
}
