/*
 * Bridges native gain-sensor reading notifications to a managed ReadingChanged event. A native
 * notification enters through InternalOnReadingChanged. OnReadingChanged then converts the session
 * number, blob pointer, object number, float reading and change type to managed types, builds
 * OcaGainChangedEventArgs and invokes subscribers with this handler as sender. Adding and removing
 * subscribers is synchronized. Dispose with disposing true cleans up through a once-only flag,
 * with false it cleans up directly, and it always ends in base.Dispose.
 */
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaGainSensorEventHandler: OcaSensorEventHandler
    {
        #region Private Fields
        /// <summary>
        /// Guards releaseUnmanagedResources so the disposing-true path runs
        /// deletePinAndGCUnmanagedResources at most once after a successful run.
        /// </summary>
        private bool m_bDisposed = false;
        unsafe global::OcaNative.OcaGainSensorProxy.EventHandler* m_native;
        #endregion

        #region Destructor       
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Whichever branch runs, the finally block still calls base.Dispose with the same flag
            // even if the cleanup throws.
            if (disposing)
            {
                try
                {
                    releaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    deletePinAndGCUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void releaseUnmanagedResources()
        {
            if (!m_bDisposed)
            {
                this.deletePinAndGCUnmanagedResources();
            }

            // Reached only if the cleanup returns without throwing, so a failed first attempt is
            // tried again on the next Dispose(true).
            m_bDisposed = true;
        }
        #endregion
        
        #region Methods governed by OcaGainSensorProxy
        #region Public event handler setters
        /// <summary>
        /// Backing delegate for ReadingChanged; both invoke paths read it once into a local before
        /// calling it.
        /// </summary>
        private EventHandler<OcaGainChangedEventArgs> onReadingChangedHandler;
        public event System.EventHandler<OcaGainChangedEventArgs> ReadingChanged
        {
            // Synchronized locks this instance for the duration of add and remove, so concurrent
            // subscribers do not overwrite each other's combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                onReadingChangedHandler = (System.EventHandler<OcaGainChangedEventArgs>)System.Delegate.Combine(onReadingChangedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                onReadingChangedHandler = (System.EventHandler<OcaGainChangedEventArgs>)System.Delegate.Remove(onReadingChangedHandler, value);
            }
        }
        #endregion

        #region Internal event raisers
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_ReadingChanged(object sender, OcaGainChangedEventArgs e)
        {
            // The local copy cannot turn null between the check and the call, though a handler
            // removed after this read still runs once.
            EventHandler<OcaGainChangedEventArgs> handler = onReadingChangedHandler;
            if (handler != null)
            { 
                handler(sender, e);
            }
        }
        #endregion

        #region Protected property for accessing m_native
        /// <summary>
        /// Exposes the native event handler to base code as an OcaRoot pointer.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native { get { return (global::OcaNative.OcaRoot*)m_native; } }
        #endregion

        #region Protected event forwarders
        /// <summary>
        /// Example: a native reading of -6.0f becomes an OcaDB through explicit conversion and
        /// arrives as e.Reading. The sender is this handler, and the emitter's object number
        /// travels inside the args.
        /// </summary>
        protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            DataTypes.Framework.OcaSessionID sessionIDCverted;
            System.EventHandler<OcaGainChangedEventArgs> eventHandler;
            OcaGainChangedEventArgs eventArgs;
            DataTypes.OcaBlob contextCverted;
            DataTypes.Framework.OcaONo emitterONoCverted;
            DataTypes.Worker.OcaDB readingCverted;

            sessionIDCverted = (DataTypes.Framework.OcaSessionID)sessionID;
            contextCverted = (DataTypes.OcaBlob)context;
            emitterONoCverted = (DataTypes.Framework.OcaONo)emitterONo;
            readingCverted = (DataTypes.Worker.OcaDB)reading;

            eventArgs = new OcaGainChangedEventArgs(
                sessionIDCverted, contextCverted, emitterONoCverted, readingCverted, (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            eventHandler = onReadingChangedHandler;
            if(eventHandler != null)
            {
                eventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Forwards to the protected OnReadingChanged so code elsewhere in the assembly can deliver
        /// native notifications.
        /// </summary>
        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }
        #endregion
        #endregion
    }
}
