/*
 * Carries boolean reading-change notifications from a native sensor event handler to managed
 * ReadingChanged subscribers. InternalOnReadingChanged forwards raw native values to
 * OnReadingChanged. That method wraps them in managed types, builds an OcaBooleanChangedEventArgs
 * and invokes the current subscriber list with this object as sender. Dispose releases the native
 * pointer.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaBooleanSensorEventHandler : OcaBasicSensorEventHandler
    {
        private EventHandler<OcaBooleanChangedEventArgs> m_readingChanged;
        /// <summary>
        /// Set by Destroy, so a second managed Dispose skips ReleaseNative.
        /// </summary>
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaBooleanSensorProxy.EventHandler* m_native;

        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaBooleanChangedEventArgs> ReadingChanged
        {
            // Synchronized locks the instance, so concurrent add and remove calls cannot lose a
            // subscriber.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_readingChanged = (EventHandler<OcaBooleanChangedEventArgs>) Delegate.Combine(this.m_readingChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_readingChanged = (EventHandler<OcaBooleanChangedEventArgs>) Delegate.Remove(this.m_readingChanged, value);
            }
        }

        /// <summary>
        /// Raises the event with a sender chosen by the caller, whereas OnReadingChanged always
        /// passes this.
        /// </summary>
        [SpecialName]
        protected void raise_ReadingChanged(object sender, OcaBooleanChangedEventArgs e)
        {
            // Copying the field first keeps the invocation list fixed even if the last subscriber
            // leaves after the null check.
            EventHandler<OcaBooleanChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Returns the native handler pointer cast to the root pointer type that the overridden
        /// property declares.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*) this.m_native;
            }
        }

        /// <summary>
        /// Each raw argument becomes its managed wrapper by explicit cast, and the context pointer
        /// goes through the OcaBlob cast.
        /// </summary>
        protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            Oca.Occ.DataTypes.Framework.OcaSessionID sessionID2 = (Oca.Occ.DataTypes.Framework.OcaSessionID) sessionID;
            Oca.Occ.DataTypes.Framework.OcaONo emitterONo2 = (Oca.Occ.DataTypes.Framework.OcaONo) emitterONo;
            Oca.Occ.DataTypes.OcaBoolean reading2 = (Oca.Occ.DataTypes.OcaBoolean) reading;
            OcaBooleanChangedEventArgs eventArgs = new OcaBooleanChangedEventArgs(sessionID2, (Oca.Occ.DataTypes.OcaBlob) context, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
            EventHandler<OcaBooleanChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        /// <summary>
        /// Managed path: Destroy, then base.Dispose(true) in a finally block, so base cleanup runs
        /// even if Destroy throws. Finalizer path: ReleaseNative directly, with no m_bDisposed
        /// check.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Destroy();
                    // The return keeps the managed path from also running the finalizer branch
                    // below.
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
