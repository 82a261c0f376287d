namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaFrequencySensorEventHandler : OcaSensorEventHandler
    {
        private EventHandler<OcaFrequencyChangedEventArgs> m_readingChanged;
        /// <summary>
        /// Becomes true after the first managed Dispose, after which Destroy no longer calls
        /// ReleaseNative.
        /// </summary>
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaFrequencySensorProxy.EventHandler* m_native;

        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaFrequencyChangedEventArgs> ReadingChanged
        {
            // The synchronized accessors serialize updates to m_readingChanged; Delegate.Combine
            // with a null list simply yields the new handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_readingChanged = (EventHandler<OcaFrequencyChangedEventArgs>) Delegate.Combine(this.m_readingChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_readingChanged = (EventHandler<OcaFrequencyChangedEventArgs>) Delegate.Remove(this.m_readingChanged, value);
            }
        }

        /// <summary>
        /// Raises ReadingChanged with a sender chosen by the caller.
        /// </summary>
        [SpecialName]
        protected void raise_ReadingChanged(object sender, OcaFrequencyChangedEventArgs e)
        {
            EventHandler<OcaFrequencyChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*) this.m_native;
            }
        }

        protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID sessionID2 = (OcaSessionID) sessionID;
            OcaONo emitterONo2 = (OcaONo) emitterONo;
            // The float reading is cast to OcaFrequency rather than to a plain numeric wrapper as
            // in the other reading handlers.
            OcaFrequency reading2 = (OcaFrequency) reading;
            OcaFrequencyChangedEventArgs eventArgs = new OcaFrequencyChangedEventArgs(sessionID2, (OcaBlob) context, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
            // Taking a snapshot of the field before the null check keeps the call from seeing a
            // list that a concurrent remove has made null.
            EventHandler<OcaFrequencyChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        /// <summary>
        /// Managed path: Destroy, then base.Dispose(true) in a finally block, so the base still
        /// runs if the release throws. Finalizer path: ReleaseNative without the m_bDisposed check,
        /// then base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Destroy();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                this.ReleaseNative();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
