/*
 * Read-only event payload that adds a new frequency, as an OcaFrequency, to the session, context,
 * emitter and change type kept by PropertyChangedEventArgs.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public class OcaSignalGeneratorFrequencyChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFrequency m_frequency;
        public OcaFrequency Frequency
        {
            get
            {
                return m_frequency;
            }
        }
        /// <summary>
        /// Internal, so only code in this assembly can construct one; the frequency is stored as
        /// given, with no check.
        /// </summary>
        internal OcaSignalGeneratorFrequencyChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFrequency frequency, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_frequency = frequency;
        }
    }
}
