/*
 * Bundles everything an event about a routing change between two devices needs: the transmitting
 * and receiving device proxies, the transmit and receive channel models, whether the connection is
 * secure, and the requested connection setup type. The constructor fixes all six values, and
 * getter-only properties expose them, so handlers cannot alter them.
 */
using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Business.EventArgs
{
    public class RoutingEventArgs : System.EventArgs
    {
        private TransmitAudioChannelModel m_txChannel;
        public TransmitAudioChannelModel TxChannel { get { return m_txChannel; } }

        private ReceiveAudioChannelModel m_rxChannel;
        public ReceiveAudioChannelModel RxChannel { get { return m_rxChannel; } }

        private Data.DeviceProxy m_transmitDevice;
        public Data.DeviceProxy TransmitDevice { get { return m_transmitDevice; } }

        private Data.DeviceProxy m_receiveDevice;
        public Data.DeviceProxy ReceiveDevice { get { return m_receiveDevice; } }

        private bool m_secureConnection;
        public bool SecureConnection { get { return m_secureConnection; } }

        private ConnectionSetupEnum m_newConnectionType;
        public ConnectionSetupEnum NewConnectionType { get { return m_newConnectionType; } }

        /// <summary>
        /// Arguments are stored exactly as given with no checks, so a null device or channel
        /// reaches handlers unchanged and they must cope with it.
        /// </summary>
        public RoutingEventArgs(Data.DeviceProxy transmitDevice, Data.DeviceProxy receiveDevice, TransmitAudioChannelModel txChannel, ReceiveAudioChannelModel rxChannel, bool secureConnection, ConnectionSetupEnum newConnectionType)
        {
            m_transmitDevice = transmitDevice;
            m_receiveDevice = receiveDevice;
            m_txChannel = txChannel;
            m_rxChannel = rxChannel;
            m_secureConnection = secureConnection;
            m_newConnectionType = newConnectionType;
        }
    }
}
