using System;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Domain.EventArgs
{
    /// <summary>
    /// Custom event arguments for devices routing established
    /// </summary>
   public class RoutingStatusEventArgs : System.EventArgs
    {
        /// <summary>
        /// The channel models are stored as references, not copies, so later changes to them are
        /// visible through this object.
        /// </summary>
        private TransmitAudioChannelModel m_txChannel;
        private ReceiveAudioChannelModel m_rxChannel;
        private int m_state;

        #region Properties
        /// <summary>
        /// Channel on the transmit side
        /// </summary>
        public TransmitAudioChannelModel TxChannel
        {
            get { return m_txChannel; }
        }

        /// <summary>
        /// Channel on the receive side
        /// </summary>
        public ReceiveAudioChannelModel RxChannel
        {
            get { return m_rxChannel; }
        }

        /// <summary>
        /// Raw state code passed by the sender; this class gives no meaning to particular values.
        /// </summary>
        public int State
        {
            get { return m_state; }
        }

        #endregion Properties
        #region Constructors

        /// <summary>
        /// Constructor for routing information
        /// </summary>
        /// <param name="txChannel"></param>
        /// <param name="rxChannel"> </param>
        /// <param name="state">Whether the routing has been established</param>
        public RoutingStatusEventArgs(TransmitAudioChannelModel txChannel, ReceiveAudioChannelModel rxChannel, int state)
        {
            m_txChannel = txChannel;
            m_rxChannel = rxChannel;
            m_state = state;
        }
        #endregion Constructors
    }
}
