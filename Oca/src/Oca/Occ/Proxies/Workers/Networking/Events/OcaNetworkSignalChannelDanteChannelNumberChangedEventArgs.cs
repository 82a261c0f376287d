/*
 * Carries a changed channel number for a network signal channel and is kept for older protocol
 * versions, as the Obsolete attribute states. The PropertyChangedEventArgs base receives the
 * session, context, emitter and change type. The new number is held in a field set only by the
 * internal constructor.
 */
using System;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    [Obsolete("This data type is no longer used since AES70-2018. It is retained for backwards compatibility.")]
    public class OcaNetworkSignalChannelDanteChannelNumberChangedEventArgs: PropertyChangedEventArgs
    {
        #region Private fields
        /// <summary>
        /// A 16-bit unsigned value taken as given, with no range check.
        /// </summary>
        DataTypes.OcaUint16 m_channelNumber;
        #endregion

        #region Public properties
        public DataTypes.OcaUint16 ChannelNumber
        {
            get { return m_channelNumber; }
        }
        #endregion

        #region Internal constructor
        internal OcaNetworkSignalChannelDanteChannelNumberChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            DataTypes.OcaUint16 channelNumber,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo, changeType)
        {
            m_channelNumber = channelNumber;
        }
        #endregion
    }
}
