/*
 * Carries the changed list of encodings for a network signal channel and is kept for older
 * protocol versions, as the Obsolete attribute states. The session, context, emitter and change
 * type go to the PropertyChangedEventArgs base, and the encodings are exposed read-only.
 */
using System;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Networking.Events
{
    [Obsolete("This data type is no longer used since AES70-2018. It is retained for backwards compatibility.")]
    public class OcaNetworkSignalChannelDanteEncodingsChangedEventArgs: PropertyChangedEventArgs
    {
        #region Private fields
        private ReadOnlyCollection<OcaEncoding> m_encodings;
        #endregion

        #region Public properties
        public ReadOnlyCollection<OcaEncoding> Encodings
        {
            get { return m_encodings; }
        }
        #endregion

        #region Internal Constructor
        internal OcaNetworkSignalChannelDanteEncodingsChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            ReadOnlyCollection<OcaEncoding> encodings,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo, changeType)
        {
            // The collection is stored as passed: a read-only wrapper blocks edits made through
            // it, but not edits to the list it wraps, and null is accepted.
            m_encodings = encodings;
        }
        #endregion
    }
}
