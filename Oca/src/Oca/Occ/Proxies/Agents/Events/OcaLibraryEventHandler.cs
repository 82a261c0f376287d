namespace Oca.Occ.Proxies.Agents.Events
{
    using System;
    using System.Runtime.InteropServices;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;

    /// <summary>
    /// Event handler class for libraries.
    /// </summary>
    /// <typeparam name="TLibVolClass">
    /// The type of volume class, i.e. OcaLibVol or an inherited class such
    /// as MyLibVol.
    /// </typeparam>
    public partial class OcaLibraryEventHandler<TLibVolClass> : OcaAgentEventHandler
    {
        #region Instance variables

        /// <summary>
        /// Guards the private Dispose so InternalDispose runs at most once through that path.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Exposed to the base class as a root pointer through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaAgentProxy.EventHandler* m_native;

        #endregion Instance variables

        #region Events

        /// <summary>
        /// Occurs when the library access has changed.
        /// </summary>

        public event EventHandler<OcaLibraryAccessChangedEventArgs> AccessChanged;

        /// <summary>
        /// Executes the AccessChanged event.
        /// </summary>
        protected void raise_AccessChanged(object sender, OcaLibraryAccessChangedEventArgs e)
        {
            // Copying to a local means an unsubscribe between the null check and the call cannot
            // cause a NullReferenceException.
            var handler = AccessChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the volumes in the library has changed.
        /// </summary>

        public event EventHandler<OcaLibraryVolumesChangedEventArgs<TLibVolClass>> VolumesChanged;

        /// <summary>
        /// Executes the VolumesChanged event.
        /// </summary>
        protected void raise_VolumesChanged(object sender, OcaLibraryVolumesChangedEventArgs<TLibVolClass> e)
        {
            // Copied to a local for the same reason as in raise_AccessChanged.
            var handler = VolumesChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion Events

        #region Accessors

        /// <summary>
        /// Gets the native instance.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            // The base class works only with the root type, so the handler pointer is cast up
            // here.
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #endregion Accessors

        #region Methods

        private void Dispose()
        {
            // The flag is set after InternalDispose returns, so repeat calls skip the native
            // cleanup.
            if (!m_bDisposed)
            {
                InternalDispose();
            }

            m_bDisposed = true;
        }

        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Implements the method that executes an
        /// event on the subscriber.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="access">The level of library access.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        protected unsafe void OnAccessChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLibAccess access, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Every native argument is wrapped in its managed type before the event data is built;
            // the sender passed to subscribers is this handler.
            OcaSessionID oSessionID = (OcaSessionID)sessionID; OcaBlob oContext = (OcaBlob)context;
            OcaONo oEmitterObjectNumber = (OcaONo)emitterONo;
            OcaLibAccess oAccess = (OcaLibAccess)access;
            OcaPropertyChangeType oChangeType = (OcaPropertyChangeType)changeType;
            OcaLibraryAccessChangedEventArgs eventData = new OcaLibraryAccessChangedEventArgs(oSessionID, oContext, oEmitterObjectNumber, oAccess, oChangeType);

            // Copying to a local means a concurrent unsubscribe cannot null the delegate between
            // the check and the call.
            var handler = AccessChanged;
            if (handler != null)
            {
                handler(this, eventData);
            }
        }

        /// <summary>
        /// Called when OnAccessChanged receives an event (for internal use).
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="context">Context for the property change.</param>
        /// <param name="emitterONo">
        /// Object number of the event emitter.
        /// </param>
        /// <param name="access">The level of library access.</param>
        /// <param name="changeType">
        /// The type of property change that occurred.
        /// </param>
        internal unsafe void InternalOnAccessChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLibAccess access, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Internal entry point; it forwards unchanged, so event data is built only in
            // OnAccessChanged.
            OnAccessChanged(sessionID, context, emitterONo, access, changeType);
        }

        /// <summary>
        /// Called when OnVolumesChanged receives an event (for internal use).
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
        internal unsafe void InternalOnVolumesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.NativeVolumeMap* volumes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The map and list forms of the volume data each have an overload, and both route to
            // OnVolumesChanged.
            OnVolumesChanged(sessionID, context, emitterONo, volumes, changeType);
        }

        /// <summary>
        /// Called when OnVolumesChanged receives an event (for internal use).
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
        internal unsafe void InternalOnVolumesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.NativeVolumeList* volumes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnVolumesChanged(sessionID, context, emitterONo, volumes, changeType);
        }

        #endregion Event Handlers

        #region IDisposable

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // This class cleans up before the base class, and base.Dispose(true) runs even if that
            // cleanup throws.
            if (disposing)
            {
                //Call finalize methods from most derived class upward.
                try
                {
                    this.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
                // The finalization path calls InternalDispose directly, then always calls
                // base.Dispose(false).
                InternalDispose();
            }
            finally
            {
                base.Dispose(false);
            }
            return;
        }

        #endregion IDisposable
    }
}
