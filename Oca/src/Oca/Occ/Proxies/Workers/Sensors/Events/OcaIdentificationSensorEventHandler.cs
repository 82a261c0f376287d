namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class OcaIdentificationSensorEventHandler : OcaSensorEventHandler
    {
        /// <summary>
        /// Subscriber list for Identify; null while nobody listens.
        /// </summary>
        private EventHandler<OcaIdentificationSensorIdentifyEventArgs> m_identify;
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaIdentificationSensorProxy.EventHandler* m_native;

        /// <summary>
        /// A second managed Dispose finds the flag set and skips ReleaseNative.
        /// </summary>
        private unsafe void Destroy()
        {
            if (!this.m_bDisposed)
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
        }

        public event EventHandler<OcaIdentificationSensorIdentifyEventArgs> Identify
        {
            // Locked on the instance, so concurrent subscribe and unsubscribe calls run one at a
            // time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_identify = (EventHandler<OcaIdentificationSensorIdentifyEventArgs>) Delegate.Combine(this.m_identify, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_identify = (EventHandler<OcaIdentificationSensorIdentifyEventArgs>) Delegate.Remove(this.m_identify, value);
            }
        }

        [SpecialName]
        protected void raise_Identify(object sender, OcaIdentificationSensorIdentifyEventArgs e)
        {
            EventHandler<OcaIdentificationSensorIdentifyEventArgs> handler = this.m_identify;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Static, so it needs no instance; each read asks the native module again and casts the
        /// result to OcaEventID.
        /// </summary>
        public static unsafe OcaEventID IdentifyEventID
        {
            get
            {
                return (OcaEventID) global::OcaNative.NativeModule.GetIdentifyEventID();
            }
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*) this.m_native;
            }
        }

        protected unsafe void OnIdentify(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo)
        {
            OcaSessionID sessionID2 = (OcaSessionID) sessionID;
            OcaONo emitterONo2 = (OcaONo) emitterONo;
            Oca.Occ.Proxies.Workers.Sensors.Events.OcaIdentificationSensorIdentifyEventArgs eventArgs = new Oca.Occ.Proxies.Workers.Sensors.Events.OcaIdentificationSensorIdentifyEventArgs(sessionID2, (OcaBlob) context, emitterONo2);
            // Taking a local copy first means a handler removed concurrently cannot make the list
            // null between the check and the call.
            EventHandler<OcaIdentificationSensorIdentifyEventArgs> handler = this.m_identify;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        internal unsafe void InternalOnIdentify(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo)
        {
            this.OnIdentify(sessionID, context, emitterONo);
        }

        /// <summary>
        /// Disposing true: Destroy, then base.Dispose(true) from a finally block. Disposing false:
        /// ReleaseNative directly, then base.Dispose(false). Either way the base runs even if the
        /// release throws.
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
