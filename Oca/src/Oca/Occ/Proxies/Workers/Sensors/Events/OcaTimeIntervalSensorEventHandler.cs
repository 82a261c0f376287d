/*
 * Delivers native time-interval sensor notifications as the managed ReadingChanged event, deriving
 * from OcaSensorEventHandler. The reading arrives from native code as a float and is cast to
 * OcaTimeInterval, together with the session, blob context, object number and change type. These
 * are wrapped in OcaTimeIntervalChangedEventArgs and handed to subscribers with this handler as
 * sender. The native event-handler object is released once through Destroy when disposed
 * explicitly, or directly when finalized, and the base Dispose always runs afterwards.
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
    public partial class OcaTimeIntervalSensorEventHandler : OcaSensorEventHandler
    {
        private bool m_bDisposed;

        /// <summary>
        /// Pointer to the native time-interval event-handler object; the Native property returns it
        /// to the base class as an OcaRoot pointer.
        /// </summary>
        private unsafe global::OcaNative.OcaTimeIntervalSensorProxy.EventHandler* m_native;

        /// <summary>
        /// After the first call m_bDisposed stays true, so later explicit disposals do not call
        /// ReleaseNative again.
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
        /// The attribute makes corrupted-state exceptions from native code, such as access
        /// violations, visible to this method's handlers, and the finally blocks still pass control
        /// to base.Dispose.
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
                // Runs on the finalizer path: only the native object is released, without
                // consulting the m_bDisposed flag.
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

        public unsafe event System.EventHandler<OcaTimeIntervalChangedEventArgs> ReadingChanged;

        /// <summary>
        /// Raises ReadingChanged with a caller-chosen sender; the local copy of the delegate guards
        /// against a concurrent unsubscribe between the null check and the call.
        /// </summary>
        protected unsafe void raise_ReadingChanged(Object sender, OcaTimeIntervalChangedEventArgs e)
        {
            System.EventHandler<OcaTimeIntervalChangedEventArgs> eh = ReadingChanged;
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
                                float reading,  //OcaTimeInterval
                                OcaPropertyChangeType changeType)
        {
            OcaSessionID eSessionID;
            Oca.Occ.DataTypes.OcaBlob eContext;
            OcaONo eEmitterONo;
            OcaTimeInterval ereading;

            // Transform the args
            eSessionID = (OcaSessionID)(sessionID);
            eContext = (Oca.Occ.DataTypes.OcaBlob)(context);
            eEmitterONo = (OcaONo)(emitterONo);
            ereading = (OcaTimeInterval)(reading);

            // The change type is converted from int to byte to the managed enum, so the two enums
            // must number their members alike; native 1 becomes managed 1.
            var args = new OcaTimeIntervalChangedEventArgs(      eSessionID,
                                                         eContext,
                                                         eEmitterONo,
                                                         ereading,
                                                         (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)(
                                                           (int)(changeType))));

            // go through all subscribers
            System.EventHandler<OcaTimeIntervalChangedEventArgs> eh = ReadingChanged;
            // The subscriber list is read once into eh, so the check and the call use the same
            // delegate.
            if (eh != null)
            {
                eh(this, args);
            }  
        }

        /// <summary>
        /// Gives code elsewhere in the assembly access to the protected OnReadingChanged, passing
        /// every argument through unchanged.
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
