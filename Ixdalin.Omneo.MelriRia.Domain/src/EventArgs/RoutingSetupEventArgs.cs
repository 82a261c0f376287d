/*
 * Carries one routing request: the receiving device and channel, the transmitting device and
 * channel, whether a secure connection is wanted, and which connection setup to use. All values
 * are fixed in the constructor and exposed read-only, so every handler sees exactly what the
 * raiser passed. The four-argument constructor forwards to the full one with no secure connection
 * and UseGlobalSettings, which keeps both defaults in one place.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.EventArgs
{
    public class RoutingSetupEventArgs : System.EventArgs
    {
        private Guid m_receiveDeviceId;
        private Guid m_transmitDeviceId;
        private Guid m_receiveChannelId;
        private Guid m_transmitChannelId;
        /// <summary>
        /// False unless the six-argument constructor is called with true.
        /// </summary>
        private bool m_secureConnection;
        /// <summary>
        /// UseGlobalSettings unless the six-argument constructor is given another value.
        /// </summary>
        private ConnectionSetupEnum m_newConnectionType;

        #region Properties

        /// <summary>
        /// Product UUID for the receiver
        /// </summary>
        public Guid ReceiveDeviceId
        {
            get { return m_receiveDeviceId; }
        }

        /// <summary>
        /// Product UUID for the transmitter
        /// </summary>
        public Guid TransmitDeviceId
        {
            get { return m_transmitDeviceId; }
        }

        /// <summary>
        /// Guid for the receive channel object
        /// </summary>
        public Guid ReceiveChannelId
        {
            get { return m_receiveChannelId; }
        }

        /// <summary>
        /// Guid of the transmit channel object
        /// </summary>
        public Guid TransmitChannelId
        {
            get { return m_transmitChannelId; }
        }

        public bool SecureConnection
        {
            get { return m_secureConnection; }
        }

        public ConnectionSetupEnum NewConnectionType
        {
            get { return m_newConnectionType; }
        }

        #endregion Properties

        #region Constructors

        public RoutingSetupEventArgs( Guid receiveDevice, Guid transmitDevice, Guid receiveChannel, Guid transmitChannel )
                : this(receiveDevice, transmitDevice, receiveChannel, transmitChannel, false, ConnectionSetupEnum.UseGlobalSettings)
        {
        }

        /// <summary>
        /// Stores every argument unchanged; the Guid values are not checked, so Guid.Empty passes
        /// straight through to handlers.
        /// </summary>
        public RoutingSetupEventArgs(Guid receiveDevice, Guid transmitDevice, Guid receiveChannel, Guid transmitChannel,
                                     bool setupSecureConnection, ConnectionSetupEnum newConnectionType)
        {
            this.m_receiveDeviceId = receiveDevice;
            this.m_transmitDeviceId = transmitDevice;
            this.m_receiveChannelId = receiveChannel;
            this.m_transmitChannelId = transmitChannel;
            this.m_secureConnection = setupSecureConnection;
            this.m_newConnectionType = newConnectionType;
        }

        #endregion Constructors
    }
}
