/*
 * Delivers a time source's new sync status as an OcaTimeSourceSyncStatus, added to the base
 * property-change data. Session ID, context, emitter object number and change type pass directly
 * to PropertyChangedEventArgs; only the status is stored here and surfaced through the read-only
 * SyncStatus property.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaTimeSourceSyncStatusChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Nothing in this class writes it after construction, so it keeps the constructor's value.
        /// </summary>
        private OcaTimeSourceSyncStatus m_syncStatus;
        public OcaTimeSourceSyncStatus SyncStatus 
        { 
            get 
            { 
                return m_syncStatus; 
            } 
        }

        /// <summary>
        /// The constructor is internal and does no checking: callers in the assembly choose the
        /// status, and it is taken as given.
        /// </summary>
        internal OcaTimeSourceSyncStatusChangedEventArgs(   OcaSessionID      sessionID,
                                                            OcaBlob           context,
                                                            OcaONo            emitterONo,         
                                                            OcaTimeSourceSyncStatus
                                                                              syncStatus,
                                                            OcaPropertyChangeType
                                                                              changeType )
                                                                            : base ( sessionID, 
                                                                                     context, 
                                                                                     emitterONo,
                                                                                     changeType )
                                                  { m_syncStatus = syncStatus; }
    }
}
