using System;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// This class specifies the event args to be sent when the ARNI Device Connection has Changed.
    /// </summary>
    public class ArniDeviceConnectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        private string m_host;
        private ArniStatus m_status;

        /// <summary>
        /// The IP address of the ARNI device which failed to connect.
        /// </summary>
        public string Host
        {
            get { return m_host; }
        }

        /// <summary>
        /// The new Status of the given connection.
        /// </summary>
        public ArniStatus Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Creates a new ArniDeviceConnectionChangedEventArgs instance.
        /// </summary>
        /// <param name="host">The IP address of the connection that failed.</param>
        /// <param name="status">The new status of the IP address of the connection.</param>
        public ArniDeviceConnectionChangedEventArgs(string host, ArniStatus status)
        {
            m_host = host;
            m_status = status;
        }
    }
}
