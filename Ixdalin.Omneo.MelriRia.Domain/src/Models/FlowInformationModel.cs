namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// This class represents the flow information model.
    /// </summary>
    public class FlowInformationModel
    {
        /// <summary>
        /// Gets the maximum tx flows.
        /// </summary>
        public ushort MaxTxFlows
        {
            // These are capacity values read from the device, fixed at construction and never
            // checked here.
            get { return m_maxTxFlows; }
        }

        /// <summary>
        /// Gets the maximum rx flows.
        /// </summary>
        public ushort MaxRxFlows
        {
            get { return m_maxRxFlows; }
        }

        /// <summary>
        /// Gets the maximum tx flow slots.
        /// </summary>
        public ushort MaxTxFlowSlots
        {
            get { return m_maxTxFlowSlots; }
        }

        /// <summary>
        /// Gets the maximum rx flow slots.
        /// </summary>
        public ushort MaxRxFlowSlots
        {
            get { return m_maxRxFlowSlots; }
        }

        #region Private variables

        private ushort m_maxTxFlows;
        private ushort m_maxRxFlows;
        private ushort m_maxTxFlowSlots;
        private ushort m_maxRxFlowSlots;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowInformationModel"/> class.
        /// </summary>
        /// <param name="maxTxFlows">The maximum tx flows.</param>
        /// <param name="maxRxFlows">The maximum rx flows.</param>
        /// <param name="maxTxFlowSlots">The maximum tx flow slots.</param>
        /// <param name="maxRxFlowSlots">The maximum rx flow slots.</param>
        public FlowInformationModel(ushort maxTxFlows, ushort maxRxFlows, ushort maxTxFlowSlots, ushort maxRxFlowSlots)
        {
            m_maxTxFlows = maxTxFlows;
            m_maxRxFlows = maxRxFlows;
            m_maxTxFlowSlots = maxTxFlowSlots;
            m_maxRxFlowSlots = maxRxFlowSlots;
        }
    }
}
