namespace Oca.Occ.Proxies.Agents.Events
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaLibraryVolumesChanged events.
    /// </summary>
    /// <typeparam name="TLibVolClass">
    /// The type of volume class, i.e. OcaLibVol or an inherited class such as MyLibVol.
    /// </typeparam>
    public class OcaLibraryVolumesChangedEventArgs<TLibVolClass> : PropertyChangedEventArgs
    {
        /// <summary>
        /// Keyed by volume id, with the volume type set by TLibVolClass so a derived volume class
        /// travels through unchanged.
        /// </summary>
        private IDictionary<OcaLibVolID, OcaLibVol<TLibVolClass>> m_volumes;

        /// <summary>
        /// Gets the volumes.
        /// </summary>
        public IDictionary<OcaLibVolID, OcaLibVol<TLibVolClass>> Volumes
        {
            get { return m_volumes; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaLibraryVolumesChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="volumes">A list of library volumes.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaLibraryVolumesChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, IDictionary<OcaLibVolID, OcaLibVol<TLibVolClass>> volumes, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The dictionary is stored by reference, not copied, so changes made to it by the
            // caller or a handler show through Volumes.
            m_volumes = volumes;
        }
    }
}
