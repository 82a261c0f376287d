/*
 * Relays 16-bit integer reading changes from a native sensor event handler to managed
 * ReadingChanged subscribers. InternalOnReadingChanged hands the raw short and its companion
 * values to OnReadingChanged. That method casts each one to its managed type, builds an
 * OcaInt16ChangedEventArgs and calls the subscriber snapshot with this as sender. Dispose releases
 * the native pointer.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaInt16SensorEventHandler : OcaBasicSensorEventHandler
    {
        /// <summary>
        /// Null means there are no subscribers, in which case OnReadingChanged builds the args and
        /// drops them.
        /// </summary>
        private EventHandler<OcaInt16ChangedEventArgs> m_readingChanged;
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaInt16SensorProxy.EventHandler* m_native;

        /// <summary>
        /// Example: Dispose(true) followed by Dispose(true) releases the native side once; the
        /// second call sees m_bDisposed true.
        /// </summary>
        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaInt16ChangedEventArgs> ReadingChanged
        {
            // Instance-locked accessors; Delegate.Remove of a handler not in the list returns the
            // list unchanged.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_readingChanged = (EventHandler<OcaInt16ChangedEventArgs>) Delegate.Combine(this.m_readingChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_readingChanged = (EventHandler<OcaInt16ChangedEventArgs>) Delegate.Remove(this.m_readingChanged, value);
            }
        }

        /// <summary>
        /// Lets callers raise the event with their own sender.
        /// </summary>
        [SpecialName]
        protected void raise_ReadingChanged(object sender, OcaInt16ChangedEventArgs e)
        {
            EventHandler<OcaInt16ChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Exposes m_native through the root pointer type that the overridden property declares.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*) this.m_native;
            }
        }

        protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, short reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID sessionID2 = (OcaSessionID) sessionID;
            OcaONo emitterONo2 = (OcaONo) emitterONo;
            OcaInt16 reading2 = (OcaInt16) reading;
            OcaInt16ChangedEventArgs eventArgs = new OcaInt16ChangedEventArgs(sessionID2, (OcaBlob) context, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
            // The local copy guards against a concurrent remove leaving the field null after the
            // check.
            EventHandler<OcaInt16ChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Internal forwarder so that code in this assembly can raise the event from raw native
        /// values.
        /// </summary>
        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, short reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        /// <summary>
        /// Base cleanup runs in finally blocks on both paths; only the managed path goes through
        /// Destroy and its flag.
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
