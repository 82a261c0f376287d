/*
 * Keeps a receiver's listening layout as a row of slots and edits it as channels are added or
 * removed, with a slot chosen by a transmit index. The counts per slot live in one list, and all
 * entries sit back to back in a second flat list of either OcaONo values or Dante channel
 * positions, so a slot's entries start at the sum of the counts before it. An empty slot is kept
 * as count 1 with a sentinel entry (Invalid or UInt16.MaxValue), and no method here removes a
 * slot. SlotPosition and GetIndexInChannelsList convert between flat positions and slots for the
 * editing methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    public class RxChannelsModel
    {
        /// <summary>
        /// Entry count of each slot. The counts add up to the length of whichever flat list is in
        /// use, and an empty slot still counts 1 for its sentinel.
        /// </summary>
        private List<OcaUint16> m_channelsPerSlot;
        // Per slot, a device may have several streams received from a transmit
        private List<UInt16> m_danteChannels;
        // Dante channel numbers
        private List<OcaONo> m_omneoObjects; // Omneo objects


        #region Properties

        /// <summary>
        /// The layout kind is read from which list exists; it is not stored separately.
        /// </summary>
        public bool IsOmneo
        {
            get { return null != m_omneoObjects; }
        }

        /// <summary>
        /// Returns the internal list itself, so a caller's edits change this model and must keep
        /// the counts matching the flat list.
        /// </summary>
        public List<OcaUint16> ChannelsPerSlot
        {
            get { return m_channelsPerSlot; }
        }

        /// <summary>
        /// Builds a new list on each call, writing each slot's count followed by its positions. For
        /// example, counts [2,1] with positions [5,7,65535] give [2,5,7,1,65535]. For an Omneo
        /// layout the result is empty.
        /// </summary>
        public List<UInt16> DanteChannels
        {
            get
            {
                List<UInt16> result = new List<UInt16>();
                if (null != m_danteChannels)
                {
                    int channelIndex = 0;
                    foreach (OcaUint16 number in m_channelsPerSlot)
                    {
                        result.Add(number);
                        for (int i = channelIndex; i < channelIndex + number; ++i)
                            result.Add(m_danteChannels[i]);

                        channelIndex += number;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Also the internal list; null for a Dante layout.
        /// </summary>
        public List<OcaONo> OmneoObjects
        {
            get { return m_omneoObjects; }
        }

        /// <summary>
        /// Counts the entries that are not sentinels across all slots; for example, Dante positions
        /// [65535,5,7] give 2.
        /// </summary>
        public int ChannelsInFlow
        {
            get
            {
                int result = 0;
                if (IsOmneo)
                    for (int i = 0; i < m_omneoObjects.Count; ++i)
                    {
                        if (m_omneoObjects[i] != OcaONo.Invalid)
                            ++result;
                    }
                else
                    for (int i = 0; i < m_danteChannels.Count; ++i)
                    {
                        if (m_danteChannels[i] != UInt16.MaxValue)
                            ++result;
                    }
                return result;
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="src"></param>
        public RxChannelsModel(RxChannelsModel src)
        {
            // New lists are built from the source arrays, so later edits to either model do not
            // touch the other's lists.
            if (src == null) { throw new ArgumentNullException("src"); }
            
            m_channelsPerSlot = new List<OcaUint16>(src.m_channelsPerSlot.ToArray());
            if (src.IsOmneo)
                m_omneoObjects = new List<OcaONo>(src.m_omneoObjects.ToArray());
            else
                m_danteChannels = new List<UInt16>(src.m_danteChannels.ToArray());
        }

        /// <summary>
        /// Constructor for Dante.
        /// </summary>
        public RxChannelsModel(List<OcaUint16> channelsPerSlot, List<UInt16> danteChannels)
        {
            if (channelsPerSlot == null) { throw new ArgumentNullException("channelsPerSlot"); }
            if (danteChannels == null) { throw new ArgumentNullException("danteChannels"); }
            
            // Copies both lists; nothing checks that the counts add up to the number of positions.
            m_channelsPerSlot = new List<OcaUint16>(channelsPerSlot.ToArray());
            m_danteChannels = new List<UInt16>(danteChannels.ToArray());
        }

        /// <summary>
        /// Constructor for Omneo.
        /// </summary>
        public RxChannelsModel(List<OcaUint16> channelsPerSlot, List<OcaONo> omneoObjects)
        {
            if (channelsPerSlot == null) { throw new ArgumentNullException("channelsPerSlot"); }
            if (omneoObjects == null) { throw new ArgumentNullException("omneoObjects"); }

            m_channelsPerSlot = new List<OcaUint16>(channelsPerSlot.ToArray());
            m_omneoObjects = new List<OcaONo>(omneoObjects.ToArray());
        }

        /// <summary>
        /// Constructor used to reset routing.
        /// </summary>
        public RxChannelsModel(int slotSize, int transmitIndex, List<ReceiveAudioChannelModel> audioChannels)
        {
            if (audioChannels == null) { throw new ArgumentNullException("audioChannels"); }

            // A single channel with an Invalid ONo makes the whole layout Dante; an empty channel
            // list counts as Omneo.
            bool isOmneo = true;
            foreach (ReceiveAudioChannelModel audioChannelRx in audioChannels)
            {
                if (audioChannelRx.ONo == OcaONo.Invalid)
                {
                    isOmneo = false;
                    break;
                }
            }

            m_channelsPerSlot = new List<OcaUint16>();

            if (isOmneo)
            {
                m_omneoObjects = new List<OcaONo>();

                // Example: slotSize 3, transmitIndex 1 and channels A and B give counts [1,2,1]
                // and objects [Invalid,A,B,Invalid]. A transmitIndex outside 0 to slotSize-1
                // leaves every slot as a sentinel, and an empty channel list leaves that slot at
                // count 0 with no entry.
                for (int i = 0; i < slotSize; ++i)
                {
                    if (i == transmitIndex)
                    {
                        m_channelsPerSlot.Add((UInt16) audioChannels.Count);
                        foreach (ReceiveAudioChannelModel audioChannel in audioChannels)
                        {
                            m_omneoObjects.Add(audioChannel.ONo);
                        }
                    }
                    else
                    {
                        m_channelsPerSlot.Add((UInt16)1);
                        m_omneoObjects.Add(OcaONo.Invalid);
                    }
                }
            }
            else
            {
                m_danteChannels = new List<UInt16>();

                for (int i = 0; i < slotSize; ++i)
                {
                    if (i == transmitIndex)
                    {
                        m_channelsPerSlot.Add((UInt16)audioChannels.Count);
                        foreach (ReceiveAudioChannelModel audioChannel in audioChannels)
                        {
                            m_danteChannels.Add(audioChannel.ChannelPosition);
                        }
                    }
                    else
                    {
                        m_channelsPerSlot.Add((UInt16)1);
                        m_danteChannels.Add(UInt16.MaxValue);
                    }
                }
            }
        }

        /// <summary>
        /// Manually create a channel structure. Used in the overpatching code
        /// </summary>
        /// <param name="rxChannel"></param>
        /// <param name="nrSlots"></param>
        public RxChannelsModel(ReceiveAudioChannelModel rxChannel, int nrSlots)
        {
            // Slot 0 holds the given channel and slots 1 to nrSlots-1 get sentinels; an Invalid
            // ONo selects the Dante layout. Example: Dante position 4 with nrSlots 3 gives counts
            // [1,1,1] and positions [4,65535,65535].
            if (rxChannel == null) { throw new ArgumentNullException("rxChannel"); }

            m_channelsPerSlot = new List<OcaUint16>();
            m_channelsPerSlot.Add(1);

            if (OcaONo.Invalid == rxChannel.ONo)
            {
                m_danteChannels = new List<ushort>();
                m_danteChannels.Add(rxChannel.ChannelPosition);
                for (int i = 1; i < nrSlots; ++i)
                {
                    m_danteChannels.Add(UInt16.MaxValue);
                    m_channelsPerSlot.Add(1);
                }
            }
            else
            {
                m_omneoObjects = new List<OcaONo>();
                m_omneoObjects.Add(rxChannel.ONo);
                for (int i = 1; i < nrSlots; ++i)
                {
                    m_omneoObjects.Add(OcaONo.Invalid);
                    m_channelsPerSlot.Add(1);
                }
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Adding a list of channels to the channel package.
        /// </summary>
        public void AddListenChannels(int transmitIndex, List<ReceiveAudioChannelModel> audioChannels)
        {
            if (audioChannels == null) { throw new ArgumentNullException("audioChannels"); }
            
            if (IsOmneo)
            {
                // aoIndex is where slot i starts in the flat list; it grows by each slot's count
                // after that slot is handled.
                Int32 aoIndex = 0;
                for (int i = 0; i < m_channelsPerSlot.Count; ++i)
                {
                    if (transmitIndex == i)
                    {
                        // We want to put it in the first position
                        if (m_omneoObjects[aoIndex] == OcaONo.Invalid)
                        {
                            // Remove invalid mark
                            m_omneoObjects.RemoveAt(aoIndex);
                            // Only the slot's first entry is checked, and that entry is the
                            // sentinel when the slot is empty. With the sentinel gone, the count
                            // restarts at 0, and an empty channel list leaves it there with no
                            // entry.
                            m_channelsPerSlot[transmitIndex] = 0;
                        }

                        // Each insert goes to the slot's start, so the channels end up in reverse
                        // order ahead of any entries already there. For example, counts [1,1] with
                        // objects [X,Invalid], transmitIndex 1 and channels A, B give objects
                        // [X,B,A] and counts [1,2].
                        foreach (ReceiveAudioChannelModel audioChannel in audioChannels)
                        {
                            m_omneoObjects.Insert(aoIndex, audioChannel.ONo);
                        }

                        m_channelsPerSlot[transmitIndex] += (UInt16)audioChannels.Count;
                    }

                    // Uses the count just updated, so the start positions of later slots stay
                    // right; a transmitIndex outside the slot range changes nothing.
                    aoIndex += m_channelsPerSlot[i];
                }
            }
            else // List is for Dante
            {
                // Same steps as the Omneo branch, with UInt16.MaxValue as the sentinel and
                // ChannelPosition as the inserted value.
                Int32 danteIndex = 0;
                for (int i = 0; i < m_channelsPerSlot.Count; ++i)
                {
                    if (transmitIndex == i)
                    {
                        // We want to insert it in the first position
                        if (m_danteChannels[danteIndex] == UInt16.MaxValue)
                        {
                            m_danteChannels.RemoveAt(danteIndex);
                            m_channelsPerSlot[transmitIndex] = 0;
                        }

                        foreach (ReceiveAudioChannelModel audioChannel in audioChannels)
                        {
                            m_danteChannels.Insert(danteIndex, audioChannel.ChannelPosition);
                        }
                        m_channelsPerSlot[transmitIndex] += (UInt16) audioChannels.Count;
                    }

                    danteIndex += m_channelsPerSlot[i];
                }
            }
        }

        /// <summary>
        /// Scans every entry, skips sentinels, and compares ONo for Omneo or ChannelPosition for
        /// Dante. A channel whose value equals the sentinel is therefore never reported as
        /// contained.
        /// </summary>
        public bool ContainsChannel(ReceiveAudioChannelModel channel)
        {
            if (channel == null) { throw new ArgumentNullException("channel"); }

            bool result = false;
            if (IsOmneo)
            {
                for (int i = 0; i < m_omneoObjects.Count; ++i)
                {
                    if ((m_omneoObjects[i] != OcaONo.Invalid) && (m_omneoObjects[i] == channel.ONo))
                    {
                        result = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_danteChannels.Count; ++i)
                {
                    if ((m_danteChannels[i] != UInt16.MaxValue) && (m_danteChannels[i] == channel.ChannelPosition))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns one slot back into an empty slot; an index at or past the slot count is ignored.
        /// </summary>
        public void RemoveChannelsAtIndex(int index)
        {
            if (index < m_channelsPerSlot.Count)
            {
                int danteIndex = GetIndexInChannelsList(index);
                if (-1 != danteIndex)
                {
                    if (IsOmneo)
                    {
                        // Removes entries from the slot's last to its first so earlier indices do
                        // not shift, then puts one sentinel at the slot's start. Example: counts
                        // [1,2,1] with positions [65535,5,7,9] and index 1 end as [65535,65535,9].
                        for (int i = danteIndex + m_channelsPerSlot[index] - 1; i >= danteIndex; --i)
                        {
                            m_omneoObjects.RemoveAt(i);
                        }
                        m_omneoObjects.Insert(danteIndex, OcaONo.Invalid);
                    }
                    else // Dante
                    {
                        for (int i = danteIndex + m_channelsPerSlot[index] - 1; i >= danteIndex; --i)
                        {
                            m_danteChannels.RemoveAt(i);
                        }
                        m_danteChannels.Insert(danteIndex, UInt16.MaxValue);
                    }
                }
                // Count 1 matches the single sentinel, even for a slot that held 0 entries before.
                m_channelsPerSlot[index] = 1;
            }
        }

        /// <summary>
        /// Removes only the first entry equal to the channel's ONo or ChannelPosition and returns
        /// that entry's slot, or -1 when nothing matches.
        /// </summary>
        public Int32 RemoveChannel(ReceiveAudioChannelModel channel)
        {
            if (channel == null) { throw new ArgumentNullException("channel"); }

            Int32 result = -1;
            if (IsOmneo)
            {
                for (int i = 0; i < m_omneoObjects.Count; ++i)
                {
                    if (m_omneoObjects[i] == channel.ONo)
                    {
                        var channelPosition = SlotPosition(i);
                        // No slot covers this entry, so nothing is changed and -1 is returned.
                        if (-1 == channelPosition)
                        {
                            break;
                        }
                        // A slot's last entry is replaced by a sentinel so the slot keeps count 1;
                        // otherwise the count drops and the entry is removed. Example: counts
                        // [2,1] with objects [A,B,C]; removing B gives counts [1,1] and objects
                        // [A,C], and returns 0.
                        if (1 == m_channelsPerSlot[channelPosition])
                        {
                            m_omneoObjects[i] = OcaONo.Invalid;
                        }
                        else
                        {
                            m_channelsPerSlot[channelPosition]--;
                            m_omneoObjects.RemoveAt(i);
                        }
                        result = channelPosition;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_danteChannels.Count; ++i)
                {
                    if (m_danteChannels[i] == channel.ChannelPosition)
                    {
                        var channelPosition = SlotPosition(i);
                        if (-1 == channelPosition)
                        {
                            break;
                        }
                        if (1 == m_channelsPerSlot[channelPosition])
                        {
                            m_danteChannels[i] = UInt16.MaxValue;
                        }
                        else
                        {
                            m_channelsPerSlot[channelPosition]--;
                            m_danteChannels.RemoveAt(i);
                        }
                        result = channelPosition;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false for an index at or past the slot count, or for a single-entry slot holding
        /// its sentinel. A slot with any other count is reported true without its entries being
        /// looked at.
        /// </summary>
        public bool HasListenersAtIndex(int index)
        {
            bool result = true;
            if (m_channelsPerSlot.Count <= index)
                result = false;
            else if ((UInt16)m_channelsPerSlot[index] == 1)
            {
                Int32 itemIndex = 0;
                for(int i = 0; i < index; i++)
                {
                    itemIndex += m_channelsPerSlot[i];
                }

                if (IsOmneo)
                {
                    if (m_omneoObjects[itemIndex] == OcaONo.Invalid)
                        result = false;
                }
                else
                {
                    if (m_danteChannels[itemIndex] == UInt16.MaxValue)
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the layout kind, the per-slot counts and the flat entries, using each element's
        /// own string form, sentinels included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: ChPerSlot={1} Ch={2}",
                                 IsOmneo ? "OMNEO" : "DANTE",
                                 string.Join(",", m_channelsPerSlot),
                                 IsOmneo
                                      ? string.Join(",", m_omneoObjects.ToArray())
                                      : string.Join(",", m_danteChannels.ToArray()));
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Maps a flat-list position to its slot: the first slot whose running count total passes
        /// the position. With counts [1,2,1], position 2 gives slot 1 (1+2=3&gt;2), and position 4
        /// gives -1.
        /// </summary>
        private Int32 SlotPosition(Int32 index)
        {
            Int32 result = -1;
            Int32 count = 0;

            for (int i = 0; i < m_channelsPerSlot.Count; ++i)
            {
                count += m_channelsPerSlot[i];
                if (count > index)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns where a slot's entries start, which is the sum of the counts before it, or -1
        /// for a slot past the end. With counts [1,2,1], slot 2 starts at 3.
        /// </summary>
        private Int32 GetIndexInChannelsList(Int32 slotPosition)
        {
            Int32 count = -1;

            if (slotPosition < m_channelsPerSlot.Count)
            {
                count = 0;

                for (int i = 0; i < slotPosition; ++i)
                {
                    count += m_channelsPerSlot[i];
                }
            }
            return count;
        }

        #endregion Private Methods
    }
}
