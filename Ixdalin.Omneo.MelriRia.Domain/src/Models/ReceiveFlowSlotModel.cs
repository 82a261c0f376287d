/*
 * Holds the ordered receive channels of one slot in a receive flow. The list may contain null
 * entries, which the receive flow code uses as empty-slot placeholders. Clone copies the list
 * entry by entry, so positions are kept.
 */
using System.Collections.Generic;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    public class ReceiveFlowSlotModel
    {
        #region Data Member(s)

        /// <summary>
        /// Starts empty and is never reassigned outside Clone. The getter hands out this same list,
        /// so callers edit it in place.
        /// </summary>
        private IList<ReceiveAudioChannelModel> m_receiveChannels = new List<ReceiveAudioChannelModel>();

        #endregion

        #region P'fr M'ths

        public IList<ReceiveAudioChannelModel> ReceiveChannels
        {
            get { return m_receiveChannels; }
        }

        #endregion

        #region C'tr M'ths

        public ReceiveFlowSlotModel()
        {}

        public ReceiveFlowSlotModel Clone()
        {
            ReceiveFlowSlotModel receiveFlowSlot = new ReceiveFlowSlotModel();
            // A new list, so editing the clone never changes the original slot.
            receiveFlowSlot.m_receiveChannels = new List<ReceiveAudioChannelModel>();
            foreach (ReceiveAudioChannelModel receiveAudioChannelModel in m_receiveChannels)
            {
                if (null != receiveAudioChannelModel)
                {
                    receiveFlowSlot.m_receiveChannels.Add(receiveAudioChannelModel.Clone());
                }
                else
                {
                    // Null placeholders are kept. For example, [A, null] clones to [copy of A,
                    // null].
                    receiveFlowSlot.m_receiveChannels.Add(null);
                }
            }
            return receiveFlowSlot;
        }

        #endregion
    }
}
