/*
 * Delivers native temperature-sensor notifications as the managed ReadingChanged event, deriving
 * from OcaSensorEventHandler rather than the basic sensor handler. The native side supplies the
 * reading as a float, which OnReadingChanged casts to OcaTemperature alongside the session, blob
 * context, object number and change type. OnReadingChanged then packs them into
 * OcaTemperatureChangedEventArgs and invokes subscribers with this handler as sender. Disposal
 * releases the native event-handler object once through Destroy on the explicit path, or directly
 * on the finalizer path, and in every case ends with the base Dispose.
 */
#region Using Directives
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaTemperatureSensorEventHandler : OcaSensorEventHandler
    {
        private bool m_bDisposed;

        /// <summary>
        /// Pointer to the native temperature event-handler object, exposed to the base class
        /// through the Native override as an OcaRoot pointer.
        /// </summary>
        private unsafe global::OcaNative.OcaTemperatureSensorProxy.EventHandler* m_native;

        /// <summary>
        /// Marks the handler disposed after the first release, so further explicit disposals skip
        /// ReleaseNative.
        /// </summary>
        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// The attribute opts this method into handling corrupted-state exceptions such as native
        /// access violations. The finally blocks keep base.Dispose running when the release fails.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ( Boolean disposing )
        {
            if( disposing )
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only the native object is released here, and m_bDisposed is
                // neither read nor set.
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

        public unsafe event System.EventHandler<OcaTemperatureChangedEventArgs> ReadingChanged;

        /// <summary>
        /// Lets a caller pick the sender, whereas OnReadingChanged always uses this. Copying the
        /// delegate before testing it avoids a null call if the last subscriber detaches on another
        /// thread.
        /// </summary>
        protected unsafe void raise_ReadingChanged(Object sender, OcaTemperatureChangedEventArgs e)
        {
            System.EventHandler<OcaTemperatureChangedEventArgs> eh = ReadingChanged;
            if (eh != null) 
            {
                eh(sender, e);
            }  
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return ( global::OcaNative.OcaRoot* )(m_native);
            }
        }

        protected unsafe void OnReadingChanged(ushort sessionID,
                                global::OcaNative.OcaBlob* context,
                                uint emitterONo,
                                float reading,  //OcaTemperature
                                OcaPropertyChangeType changeType)
        {
            OcaSessionID eSessionID;
            Oca.Occ.DataTypes.OcaBlob eContext;
            OcaONo eEmitterONo;
            OcaTemperature ereading;

            // Transform the args
            eSessionID = (OcaSessionID)(sessionID);
            eContext = (Oca.Occ.DataTypes.OcaBlob)(context);
            eEmitterONo = (OcaONo)(emitterONo);
            ereading = (OcaTemperature)(reading);

            // changeType is cast to int and then byte before becoming the managed enum, so both
            // enums must share values below 256; a native value of 3 is delivered as managed 3.
            var args = new OcaTemperatureChangedEventArgs(      eSessionID,
                                                         eContext,
                                                         eEmitterONo,
                                                         ereading,
                                                         (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)(
                                                           (int)(changeType))));

            // go through all subscribers
            System.EventHandler<OcaTemperatureChangedEventArgs> eh = ReadingChanged;
            // Reads the subscriber list once, so the null test and the invocation see the same
            // delegate even if subscriptions change meanwhile.
            if (eh != null)
            {
                eh(this, args);
            }  
        }

        /// <summary>
        /// Internal door to the protected OnReadingChanged for code elsewhere in the assembly; the
        /// float reading is passed through unchanged.
        /// </summary>
        internal unsafe void InternalOnReadingChanged(ushort sessionID,
                             global::OcaNative.OcaBlob* context,
                             uint emitterONo,
                             float reading,
                             OcaPropertyChangeType changeType)
        {
            OnReadingChanged(sessionID, 
                                     context, 
                                     emitterONo, 
	                     reading, 
	                     changeType);
        }
    }
}
