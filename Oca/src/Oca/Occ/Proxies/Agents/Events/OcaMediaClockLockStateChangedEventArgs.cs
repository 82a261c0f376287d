namespace Oca.Occ.Proxies.Agents.Events
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Sampling;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event data for OcaMediaClockLockStateChanged events.
    /// </summary>
    public class OcaMediaClockLockStateChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so the lock state seen by handlers cannot change after
        /// the event is raised.
        /// </summary>
        private OcaMediaClockLockState m_lockState;

        /// <summary>
        /// Gets the new lock state.
        /// </summary>
        public OcaMediaClockLockState LockState
        {
            get { return m_lockState; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:OcaMediaClockLockStateChangedEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="lockState">The new clock lock-state.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal OcaMediaClockLockStateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaMediaClockLockState lockState, OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            // The base class stores the shared property-change fields; only the new lock state is
            // kept here.
            m_lockState = lockState;
        }
    }
}
