/*
 * Defines the three argument types passed to block property-change events. Each one extends
 * PropertyChangedEventArgs, which carries the session, context, emitter object number and change
 * type, and adds a single payload: the member list, the signal-path map or the most recent
 * parameter-set identifier. The constructors are internal, so only this assembly creates these
 * objects, and each payload is stored as given.
 */
namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Carries the block's member identifications after a change.
    /// </summary>
    public class OcaBlockMembersChangedEventArgs : PropertyChangedEventArgs
    {
        private ReadOnlyCollection<OcaObjectIdentification> m_members;

        /// <summary>
        /// Gets the members associated with this <see cref="OcaBlockMembersChangedEventArgs"/>
        /// </summary>
        public ReadOnlyCollection<OcaObjectIdentification> Members
        {
            get
            {
                return m_members;
            }
        }

        /// <summary>
        /// The session, context, emitter and change type go to the base class; only the members
        /// list is kept here.
        /// </summary>
        internal OcaBlockMembersChangedEventArgs
        (
            OcaSessionID             sessionID,
            OcaBlob                  context,
            OcaONo                   emitterONo,
            ReadOnlyCollection<OcaObjectIdentification> members,
            OcaPropertyChangeType    changeType
        )
        :
            base(sessionID, context, emitterONo, changeType)
        {
            // Stores the collection reference itself, not a copy.
            m_members = members;
        }
    }

    public class OcaBlockSignalPathsChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Signal paths keyed by an OcaUint16 index, which is the same type DeleteSignalPath takes.
        /// </summary>
        private IDictionary<OcaUint16, OcaSignalPath> m_signalPaths;

        /// <summary>
        /// Gets the signalPaths associated with this <see cref="OcaBlockSignalPathsChangedEventArgs"/>
        /// </summary>
        public IDictionary<OcaUint16, OcaSignalPath> SignalPaths
        {
            get
            {
                return m_signalPaths;
            }
        }

        internal OcaBlockSignalPathsChangedEventArgs
        (
            OcaSessionID                   sessionID,
            OcaBlob                        context,
            OcaONo                         emitterONo,
            IDictionary<OcaUint16, OcaSignalPath> signalPaths,
            OcaPropertyChangeType          changeType
        )
        :
            base(sessionID, context, emitterONo, changeType)
        {
            // The dictionary is stored by reference, so a change made through SignalPaths changes
            // the map seen by everyone holding this argument.
            m_signalPaths = signalPaths;
        }
    }

    public class OcaBlockMostRecentParamSetIdentifierChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Identifier of the parameter-set volume reported by the change.
        /// </summary>
        private OcaLibVolIdentifier m_identifier;

        /// <summary>
        /// Gets the identifier associated with this <see cref="OcaBlockMostRecentParamSetIdentifierChangedEventArgs"/>
        /// </summary>
        public OcaLibVolIdentifier MostRecentParamSetIdentifier
        {
            get
            {
                return m_identifier;
            }
        }

        /// <summary>
        /// Only the identifier is stored here; the common event fields go to the base constructor.
        /// </summary>
        internal OcaBlockMostRecentParamSetIdentifierChangedEventArgs
        (
            OcaSessionID               sessionID,
            OcaBlob                    context,
            OcaONo                     emitterONo,
            OcaLibVolIdentifier        identifier,
            OcaPropertyChangeType      changeType
        )
        :
            base(sessionID, context, emitterONo, changeType)
        {
            m_identifier = identifier;
        }
    }
}
