/*
 * Carries a changed sample rate for a network signal channel and is kept for older protocol
 * versions, as the Obsolete attribute states. The PropertyChangedEventArgs base gets the session,
 * context, emitter and change type. The new rate is stored and exposed read-only.
 */
using System;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    [Obsolete("This data type is no longer used since AES70-2018. It is retained for backwards compatibility.")]
    public class OcaNetworkSignalChannelDanteSampleRateChangedEventArgs: PropertyChangedEventArgs
    {
        #region Private fields
        OcaFrequency m_sampleRate;
        #endregion

        #region Public properties
        public OcaFrequency SampleRate
        {
            get { return m_sampleRate; }
        }
        #endregion

        #region Internal constructor
        internal OcaNetworkSignalChannelDanteSampleRateChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaFrequency sampleRate,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo, changeType)
        {
            // The frequency is stored as given, with no range check.
            m_sampleRate = sampleRate;
        }
        #endregion
    }
}
