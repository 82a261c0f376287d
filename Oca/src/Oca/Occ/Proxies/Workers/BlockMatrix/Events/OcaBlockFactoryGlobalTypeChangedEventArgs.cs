using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    /// <summary>
    /// The event data for the global type changed event. This class is not used by the user directly.
    /// </summary>
    public class OcaBlockFactoryGlobalTypeChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaGlobalBlockTypeIdentifier m_globalType;

        /// <summary>
        /// Contains the new type identifier value
        /// </summary>
        public OcaGlobalBlockTypeIdentifier GlobalType { get => m_globalType; }

        /// <summary>
        /// Internal so that only code inside this library raises the event; the session, context,
        /// emitter object number and change type are handled by the base class.
        /// </summary>
        internal OcaBlockFactoryGlobalTypeChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaGlobalBlockTypeIdentifier globalType,
            OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Stored once here; the class exposes no setter for it.
            m_globalType = globalType;
        }
    }
}
