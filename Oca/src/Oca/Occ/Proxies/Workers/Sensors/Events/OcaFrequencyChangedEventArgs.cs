namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Events;

    public class OcaFrequencyChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaFrequency m_reading;

        /// <summary>
        /// Internal, so only code in this assembly creates these args.
        /// </summary>
        internal OcaFrequencyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFrequency reading, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            this.m_reading = reading;
        }

        public OcaFrequency Reading
        {
            get
            {
                return this.m_reading;
            }
        }
    }
}
