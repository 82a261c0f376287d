/*
 * Holds one receive channel's link state: the transmitter reference id, a ConnectionState that
 * starts at NoConnection, and a flag for showing setup progress. StartConnectionSetup records the
 * target and busy flag without touching the state, and ConnectionChanged later sets state and id
 * together and always clears the flag.
 */
using System;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    public class ReceiverChannelConnectionInfoViewModel
    {
        private Guid m_transmitterConnectionReferenceId;
        private ConnectionState m_connectionState = ConnectionState.NoConnection;
        private bool m_settingUpConnection;

        /// <summary>
        /// The id of the transmitter to which this receiver is connected to
        /// </summary>
        public Guid TransmitterConnectionReferenceId
        {
            get { return m_transmitterConnectionReferenceId; }
        }

        /// <summary>
        /// The state of the connection
        /// </summary>
        public ConnectionState ConnectionState
        {
            get { return m_connectionState; }
        }

        /// <summary>
        /// Should we show the Setting Up connection notification
        /// </summary>
        public bool SettingUpConnection
        {
            get { return m_settingUpConnection; }
        } 

        public ReceiverChannelConnectionInfoViewModel(Guid transmitterReferenceId, bool showSetupBusy)
        {
            m_transmitterConnectionReferenceId = transmitterReferenceId;
            m_settingUpConnection = showSetupBusy;
        }

        /// <summary>
        /// Leaves the transmitter id at Guid.Empty, the default for an unset Guid field.
        /// </summary>
        public ReceiverChannelConnectionInfoViewModel(bool showSetupBusy)
        {
            m_settingUpConnection = showSetupBusy;
        }

        /// <summary>
        /// Clears the busy flag whatever state arrives, so a reported error also ends the setup
        /// notification.
        /// </summary>
        internal void ConnectionChanged(Guid transmitReferenceId, ConnectionState connectionState)
        {
            m_connectionState = connectionState;
            m_transmitterConnectionReferenceId = transmitReferenceId;
            m_settingUpConnection = false;
        }

        /// <summary>
        /// The connection state keeps its previous value here; only ConnectionChanged updates it.
        /// </summary>
        internal void StartConnectionSetup(Guid transmitterReferenceId, bool connectionSetupBusy)
        {
            m_transmitterConnectionReferenceId = transmitterReferenceId;
            m_settingUpConnection = connectionSetupBusy;
        }
    }
}
