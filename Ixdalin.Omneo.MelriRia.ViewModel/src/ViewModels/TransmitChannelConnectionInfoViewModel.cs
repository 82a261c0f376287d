#region Namespaces

using Ixdalin.Omneo.MelriRia.ViewModel.Enums;

#endregion Namespaces

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    /// <summary>
    /// View model for connection information of transmit channels.
    /// </summary>
    public class TransmitChannelConnectionInfoViewModel
    {
        /// <summary>
        /// Defaults to the first ConnectionState value until ConnectionChanged is called.
        /// </summary>
        private ConnectionState m_connectionState;

        /// <summary>
        /// Gets the state of the connection.
        /// </summary>
        /// <value>
        /// The state of the connection.
        /// </value>
        public ConnectionState ConnectionState
        {
            get { return m_connectionState; }
        }

        /// <summary>
        /// Changes the connection information.
        /// </summary>
        /// <param name="connectionState">The connection state.</param>
        internal void ConnectionChanged(ConnectionState connectionState)
        {
            m_connectionState = connectionState;
        }
    }
}
