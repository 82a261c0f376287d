/*
 * Carries a library volume change event. The session, context blob and emitter object number go to
 * the OcaEventArgs base. The volume ID and the kind of change are kept here, rather than by a
 * property-change base class, and exposed read-only. Only code in the same assembly can construct
 * it.
 */
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Library;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Agents.Events
{
    public class OcaLibVolChangedEventArgs: OcaEventArgs
    {
        #region Private fields
        /// <summary>
        /// Both fields are set once by the constructor and never reassigned.
        /// </summary>
        OcaLibVolID m_volumeID;
        DataTypes.EventSubscription.OcaPropertyChangeType m_changeType;
        #endregion

        #region Public properties
        public OcaLibVolID VolumeID
        {
            get { return m_volumeID; }
        }

        public DataTypes.EventSubscription.OcaPropertyChangeType ChangeType
        {
            get { return m_changeType; }
        }
        #endregion

        #region Internal constructor
        internal OcaLibVolChangedEventArgs(
            OcaSessionID sessionID,
            DataTypes.OcaBlob context,
            OcaONo emitterONo,
            OcaLibVolID volumeID,
            DataTypes.EventSubscription.OcaPropertyChangeType changeType) :
            base(sessionID, context, emitterONo)
        {
            this.m_volumeID = volumeID;
            this.m_changeType = changeType;
        }
        #endregion
    }
}
