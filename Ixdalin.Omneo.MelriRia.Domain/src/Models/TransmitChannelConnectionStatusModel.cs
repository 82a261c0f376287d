/*
 * Pairs a transmit channel's connection type with its routing state; both stay settable within the
 * assembly, and Clone returns an independent copy of the two values.
 */
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    internal class TransmitChannelConnectionStatusModel
    {
        private ConnectionType m_connectionType;

        internal ConnectionType ConnectionType
        {
            get { return m_connectionType; }
            set { m_connectionType = value; }
        }

        private RoutingStates m_routingState;

        internal RoutingStates RoutingState
        {
            get { return m_routingState; }
            set { m_routingState = value; }
        }

        /// <param name="connectionType"></param>
        /// <param name="routingState"></param>
        internal TransmitChannelConnectionStatusModel(ConnectionType connectionType, RoutingStates routingState)
        {
            m_connectionType = connectionType;
            m_routingState = routingState;
        }

        
        /// <summary>
        /// Used only by Clone, which sets both fields itself.
        /// </summary>
        private TransmitChannelConnectionStatusModel()
        {
        }

        /// <returns></returns>
        public TransmitChannelConnectionStatusModel Clone()
        {
            // Both fields are enum values, so later setter calls on the copy or the original do
            // not affect the other.
            TransmitChannelConnectionStatusModel clonedCopy = new TransmitChannelConnectionStatusModel();

            clonedCopy.m_connectionType = this.m_connectionType;
            clonedCopy.m_routingState = this.m_routingState;

            return clonedCopy;
        }
    }
}
