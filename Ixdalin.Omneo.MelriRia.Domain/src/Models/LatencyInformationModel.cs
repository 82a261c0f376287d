using System;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents the latency information model.
    /// </summary>
    public class LatencyInformationModel
    {
        /// <summary>
        /// Gets the minimum tx latency.
        /// </summary>
        public uint MinTxLatency
        {
            get { return m_minTxLatency; }
        }

        /// <summary>
        /// Gets the maximum rx latency.
        /// </summary>
        public uint MaxRxLatency
        {
            get { return m_maxRxLatency; }
        }

        /// <summary>
        /// Gets or sets the current rx latency.
        /// </summary>
        /// <value>
        /// The current rx latency.
        /// </value>
        public uint CurRxLatency
        {
            get
            {
                return m_curRxLatency;
            }
            set
            {
                // Values within 99 of 20000 snap to exactly 20000; for example 19950 becomes
                // 20000, while 19900 and 20100 stay as they are. The cast to long keeps the
                // subtraction from wrapping for unsigned values greater than 20000.
                m_curRxLatency = Math.Abs(20000 - (long)value) < 100 ? (UInt32)20000 : value;
            }
        }

        #region Private variables

        private uint m_minTxLatency;
        private uint m_maxRxLatency;
        private uint m_curRxLatency;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LatencyInformationModel"/> class.
        /// </summary>
        /// <param name="minTxLatency">The minimum tx latency.</param>
        /// <param name="maxRxLatency">The maximum rx latency.</param>
        /// <param name="curRxLatency">The current rx latency.</param>
        public LatencyInformationModel(uint minTxLatency, uint maxRxLatency, uint curRxLatency)
        {
            m_minTxLatency = minTxLatency;
            // The same snapping to 20000 is applied here to the maximum and the current receive
            // latency, but not to the minimum transmit latency.
            m_maxRxLatency = Math.Abs(20000 - (long)maxRxLatency) < 100 ? (UInt32)20000 : maxRxLatency;
            m_curRxLatency = Math.Abs(20000 - (long)curRxLatency) < 100 ? (UInt32)20000 : curRxLatency;
        }
    }
}
