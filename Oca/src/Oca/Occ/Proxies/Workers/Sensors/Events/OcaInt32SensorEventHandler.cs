/*
 * Routes 32-bit integer reading changes from a native sensor event handler to managed
 * ReadingChanged subscribers. Raw values arrive through InternalOnReadingChanged and reach
 * OnReadingChanged. That method wraps the int reading as OcaInt32 along with the session, emitter
 * and change type, builds an OcaInt32ChangedEventArgs and invokes the subscriber list with this as
 * sender. Dispose releases the native pointer.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaInt32SensorEventHandler : OcaBasicSensorEventHandler
    {
        private EventHandler<OcaInt32ChangedEventArgs> m_readingChanged;
        /// <summary>
        /// Guards the managed release; the finalizer path ignores it.
        /// </summary>
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaInt32SensorProxy.EventHandler* m_native;

        /// <summary>
        /// In this class Destroy is called from Dispose(true); the flag makes repeated calls skip
        /// the release.
        /// </summary>
        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaInt32ChangedEventArgs> ReadingChanged
        {
            // MethodImplOptions.Synchronized takes the instance lock for each add and remove.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_readingChanged = (EventHandler<OcaInt32ChangedEventArgs>) Delegate.Combine(this.m_readingChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_readingChanged = (EventHandler<OcaInt32ChangedEventArgs>) Delegate.Remove(this.m_readingChanged, value);
            }
        }

        /// <summary>
        /// Raises the event with the caller's sender instead of this.
        /// </summary>
        [SpecialName]
        protected void raise_ReadingChanged(object sender, OcaInt32ChangedEventArgs e)
        {
            EventHandler<OcaInt32ChangedEventArgs> handler = this.m_readingChanged;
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

        protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, int reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Each raw argument becomes its managed wrapper by explicit cast before the args are
            // built.
            OcaSessionID sessionID2 = (OcaSessionID) sessionID;
            OcaONo emitterONo2 = (OcaONo) emitterONo;
            OcaInt32 reading2 = (OcaInt32) reading;
            OcaInt32ChangedEventArgs eventArgs = new OcaInt32ChangedEventArgs(sessionID2, (OcaBlob) context, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
            // Reading the field once keeps the invoked list stable even if handlers are removed
            // concurrently.
            EventHandler<OcaInt32ChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, int reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        /// <summary>
        /// Managed path: Destroy, then base.Dispose(true). Finalizer path: ReleaseNative, then
        /// base.Dispose(false). The finally blocks make the base call happen even if the release
        /// throws.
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
