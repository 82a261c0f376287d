namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// A model that represents a slot inside a Transmit Flow.
    /// </summary>
    public class TransmitFlowSlotModel
    {
        /// <summary>
        /// The transmit channel model.
        /// </summary>
        private TransmitAudioChannelModel m_transmitChannel;

        /// <summary>
        /// Gets the transmit channel.
        /// </summary>
        /// <value>The transmit channel.</value>
        public TransmitAudioChannelModel TransmitChannel
        {
            get { return this.m_transmitChannel; }
            // A null value marks the slot as empty for every slot search in TransmitFlowModel.
            set { m_transmitChannel = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransmitFlowSlotModel"/> class.
        /// </summary>
        public TransmitFlowSlotModel()
        {
        }

        /// <summary>
        /// Clones the transmit flow slot model.
        /// </summary>
        /// <returns>A deep copy of the transmit flow slot model</returns>
        public TransmitFlowSlotModel Clone()
        {
            TransmitFlowSlotModel returnValue = new TransmitFlowSlotModel();
            if (this.m_transmitChannel != null)
            {
                // The channel is cloned, so changes to the copy never reach the original slot.
                returnValue.m_transmitChannel = this.m_transmitChannel.Clone();
            }
            return returnValue;
        }
    }
}
