namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaFloat32SensorEventHandler : OcaBasicSensorEventHandler
    {
        private EventHandler<OcaFloat32ChangedEventArgs> m_readingChanged;
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaFloat32SensorProxy.EventHandler* m_native;

        /// <summary>
        /// Example: calling Dispose(true) twice calls ReleaseNative on the first call only, because
        /// the flag is set after it; base.Dispose(true) still runs both times.
        /// </summary>
        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaFloat32ChangedEventArgs> ReadingChanged
        {
            // Both accessors lock the instance; Delegate.Remove leaves the list unchanged when the
            // handler was never added.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_readingChanged = (EventHandler<OcaFloat32ChangedEventArgs>) Delegate.Combine(this.m_readingChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_readingChanged = (EventHandler<OcaFloat32ChangedEventArgs>) Delegate.Remove(this.m_readingChanged, value);
            }
        }

        /// <summary>
        /// Raises the event with any sender the caller passes, not necessarily this.
        /// </summary>
        [SpecialName]
        protected void raise_ReadingChanged(object sender, OcaFloat32ChangedEventArgs e)
        {
            EventHandler<OcaFloat32ChangedEventArgs> handler = this.m_readingChanged;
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
            // The float reading is wrapped by an explicit cast into OcaFloat32, the type the event
            // args store.
            OcaFloat32 reading2 = (OcaFloat32) reading;
            OcaFloat32ChangedEventArgs eventArgs = new OcaFloat32ChangedEventArgs(sessionID2, (OcaBlob) context, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) changeType);
            // Reading the field once means a concurrent unsubscribe cannot make the list null
            // between the check and the call.
            EventHandler<OcaFloat32ChangedEventArgs> handler = this.m_readingChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Assembly-internal entry point that only forwards to the protected OnReadingChanged.
        /// </summary>
        internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, global::OcaNative.OcaPropertyChangeType changeType)
        {
            this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        /// <summary>
        /// With disposing true, Destroy runs and then base.Dispose(true) from a finally block. With
        /// disposing false, the native pointer is released directly and then base.Dispose(false) is
        /// called.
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
