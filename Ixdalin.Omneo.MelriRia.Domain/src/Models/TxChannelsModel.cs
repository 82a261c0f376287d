using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Omneo.MelriRia.Domain.Helpers;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Class used for managing channels in a transmit flow
    /// </summary>
    /// <remarks>
    /// This class is used to manage a list of channels.
    /// No device specific code should be added here
    /// </remarks>
    public class TxChannelsModel
    {
        /// <summary>
        /// Channel Number List used for Dante flows
        /// </summary>
        private List<ushort> m_danteChannels;

        /// <summary>
        /// Omneo ONo List used for Omneo flows
        /// </summary>
        private List<OcaONo> m_omneoObjects;

        /// <summary>
        /// Indicates whether the device object is an Omneo one or something else
        /// </summary>
        public bool IsOmneo
        {
            get
            {
                // Exactly one list is set by each constructor, so a null ONo list means the
                // instance holds channel positions.
                return !(null == m_omneoObjects);
            }
        }

        /// <summary>
        /// List of Dante channels
        /// </summary>
        public List<ushort> DanteChannels
        {
            get { return m_danteChannels; }
        }

        /// <summary>
        /// List of Omneo ONo's
        /// </summary>
        public List<OcaONo> OmneoObjects
        {
            get { return m_omneoObjects; }
        }

        /// <summary>
        /// Indicates whether the flow has an empty slot
        /// </summary>
        public bool HasEmptySlot
        {
            get
            {
                bool hasEmpty = false;
                if (IsOmneo)
                {
                    if (m_omneoObjects.Contains(OcaONo.Invalid))
                    {
                        hasEmpty = true;
                    }
                }
                else
                {
                    if (m_danteChannels.Contains(FlowConstants.EMPTY_CHANNEL_NUMBER))
                    {
                        hasEmpty = true;
                    }
                }
                return hasEmpty;
            }
        }

        /// <summary>
        /// Indexes in the flow that have channels
        /// </summary>
        public List<int> TransmitIndexes
        {
            get
            {
                List<int> idxs = new List<int>();
                if (IsOmneo)
                {
                    for (int i = 0; i < m_omneoObjects.Count; i++)
                    {
                        if (OcaONo.Invalid != m_omneoObjects[i])
                        {
                            idxs.Add(i);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_danteChannels.Count; i++)
                    {
                        if (FlowConstants.EMPTY_CHANNEL_NUMBER != m_danteChannels[i])
                        {
                            idxs.Add(i);
                        }
                    }
                }
                return idxs;
            }
        }

        /// <summary>
        /// Number of channels in the flow
        /// </summary>
        public int ChannelsInFlow
        {
            get
            {
                int channelCnt = 0;
                if (IsOmneo)
                {
                    for (int i = 0; i < m_omneoObjects.Count; i++)
                    {
                        if (OcaONo.Invalid != m_omneoObjects[i])
                        {
                            channelCnt++;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_danteChannels.Count; i++)
                    {
                        if (FlowConstants.EMPTY_CHANNEL_NUMBER != m_danteChannels[i])
                        {
                            channelCnt++;
                        }
                    }
                }
                return channelCnt;
            }
        }

        /// <summary>
        /// Ctor - Dante
        /// </summary>
        /// <param name="danteChannels">An initial list of dante channels to initialize the model</param>
        public TxChannelsModel(List<ushort> danteChannels)
        {
            if (danteChannels == null)
            {
                throw new ArgumentNullException("danteChannels");
            }
            // The input is copied, so later edits by the caller do not change this model.
            m_danteChannels = new List<ushort>(danteChannels.ToArray());
        }

        /// <summary>
        /// Ctor - Omneo
        /// </summary>
        /// <param name="omneoObjects">An initial list of ONo's to initialize the model</param>
        public TxChannelsModel(List<OcaONo> omneoObjects)
        {
            if (omneoObjects == null)
            {
                throw new ArgumentNullException("omneoObjects");
            }
            m_omneoObjects = new List<OcaONo>(omneoObjects.ToArray());
        }

        /// <summary>
        /// Ctor - creates a channel list initialized to invalid with a single audio channel
        /// </summary>
        /// <param name="audioChannel">The audio channel that should be in the list</param>
        /// <param name="nrSlots">The number of slots</param>
        public TxChannelsModel(TransmitAudioChannelModel audioChannel, int nrSlots)
        {
            if (audioChannel == null)
            {
                throw new ArgumentNullException("audioChannel");
            }
            // A channel without a valid ONo puts the model in channel-position mode; the channel
            // always goes in slot 0.
            if (OcaONo.Invalid == audioChannel.ONo)
            {
                // Add to Dante channel list
                m_danteChannels = new List<ushort>();
                m_danteChannels.Add(audioChannel.ChannelPosition);
                // nrSlots of 0 or less still yields one entry, so the list always holds at least
                // the given channel.
                for (int i = 1; i < nrSlots; i++)
                {
                    m_danteChannels.Add(FlowConstants.EMPTY_CHANNEL_NUMBER);
                }
            }
            else
            {
                //Add to Omneo channel list
                m_omneoObjects = new List<OcaONo>();
                m_omneoObjects.Add(audioChannel.ONo);
                for (int i = 1; i < nrSlots; i++)
                {
                    m_omneoObjects.Add(OcaONo.Invalid);
                }
            }
        }

        /// <summary>
        /// Copy Ctor
        /// </summary>
        /// <param name="src">The channel list to copy from</param>
        public TxChannelsModel(TxChannelsModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            if (src.IsOmneo)
            {
                m_omneoObjects = new List<OcaONo>(src.m_omneoObjects.ToArray());
            }
            else
            {
                m_danteChannels = new List<ushort>(src.m_danteChannels.ToArray());
            }
        }

        /// <summary>
        /// Adds a channel in an empty flow slot
        /// </summary>
        /// <param name="channel">The channel to be added</param>
        /// <returns>The index of the slot the channel is added into. -1 if no empty slot is found</returns>
        public int AddChannel(TransmitAudioChannelModel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            int idx = -1;
            if (m_omneoObjects != null)
            {
                // Fills only the first empty slot; returns -1 and changes nothing when all slots
                // are used.
                for (int i = 0; (-1 == idx) && (i < m_omneoObjects.Count); i++)
                {
                    if (OcaONo.Invalid == m_omneoObjects[i])
                    {
                        idx = i;
                        // In ONo mode the ONo is stored even if the channel's own ONo is Invalid,
                        // which leaves the slot still counted as empty.
                        m_omneoObjects[i] = channel.ONo;
                    }
                }
            }
            else
            {
                for (int i = 0; (-1 == idx) && (i < m_danteChannels.Count); i++)
                {
                    if (FlowConstants.EMPTY_CHANNEL_NUMBER == m_danteChannels[i])
                    {
                        idx = i;
                        m_danteChannels[i] = channel.ChannelPosition;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Finds an audio channel slot in a tx flow
        /// </summary>
        /// <param name="channel">The channel to be looked for</param>
        /// <returns>The slot the channel is located into. -1 if the channel is not found</returns>
        public int FindChannelIndex(TransmitAudioChannelModel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            int idx = -1;
            if (m_omneoObjects != null)
            {
                for (int i = 0; (-1 == idx) && (i < m_omneoObjects.Count); i++)
                {
                    // Returns the first match; looking up an empty marker value finds the first
                    // empty slot.
                    if (m_omneoObjects[i] == channel.ONo)
                    {
                        idx = i;
                    }
                }
            }
            else
            {
                for (int i = 0; (-1 == idx) && (i < m_danteChannels.Count); i++)
                {
                    if (m_danteChannels[i] == channel.ChannelPosition)
                    {
                        idx = i;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Removes the channels form the flow
        /// </summary>
        /// <param name="position">The position of the channel which should be removed</param>
        public void RemoveChannel(int position)
        {
            if (m_omneoObjects != null)
            {
                // Throws ArgumentOutOfRangeException for a position outside the list.
                m_omneoObjects[position] = OcaONo.Invalid;
            }
            else
            {
                m_danteChannels[position] = FlowConstants.EMPTY_CHANNEL_NUMBER;
            }
        }

        /// <summary>
        /// Removes multiple channels from a channel flow
        /// </summary>
        /// <param name="rmvIndxs">The indexes of the channel slots which should be cleared</param>
        public void RemoveChannels(List<int> rmvIndxs)
        {
            if (rmvIndxs == null)
            {
                throw new ArgumentNullException("rmvIndxs");
            }
            // Indexes are cleared one by one, so a bad index throws after earlier ones were
            // already cleared.
            foreach (int idx in rmvIndxs)
            {
                RemoveChannel(idx);
            }
        }

        /// <summary>
        /// Returns a human readable channel list
        /// </summary>
        /// <returns>A string representation of this object</returns>
        public override string ToString()
        {
            return string.Format("{0}: Ch={1}",
                                 IsOmneo ? "OMNEO" : "DANTE",
                                 IsOmneo ? string.Join<OcaONo>(",", m_omneoObjects.ToArray()) : string.Join<ushort>(",", m_danteChannels.ToArray()));
        }
    }

}
