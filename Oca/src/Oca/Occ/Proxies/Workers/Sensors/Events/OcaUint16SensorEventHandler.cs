/*
 * Converts native notifications from an unsigned 16-bit sensor into the managed ReadingChanged
 * event, and ties the native event-handler object to the Dispose pattern. InternalOnReadingChanged
 * forwards to OnReadingChanged, which casts the ushort session, blob pointer, uint object number
 * and ushort reading into their Oca types. OnReadingChanged then builds an
 * OcaUint16ChangedEventArgs and invokes subscribers with this handler as sender. Explicit disposal
 * releases the native object once through Destroy, finalization releases it directly, and both
 * paths end in the base Dispose.
 */
#region Using Directives
using System;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaUint16SensorEventHandler : OcaBasicSensorEventHandler
    {
        private bool m_bDisposed;

        /// <summary>
        /// Native event-handler pointer, returned to the base class by the Native property as an
        /// OcaRoot pointer.
        /// </summary>
        private unsafe global::OcaNative.OcaUint16SensorProxy.EventHandler* m_native;

        /// <summary>
        /// Releases the native object only on the first explicit disposal; the flag is then set, so
        /// later calls do nothing.
        /// </summary>
        private void Destroy ( )
        {
            if ( !m_bDisposed )
            {
                ReleaseNative ( );
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Lets this method's handlers see corrupted-state exceptions such as native access
        /// violations; each try/finally keeps base.Dispose running even if releasing the native
        /// object throws.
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
                // disposing is false on the finalizer path, so only the native object is released
                // and m_bDisposed is left untouched.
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

        public unsafe event System.EventHandler<OcaUint16ChangedEventArgs> ReadingChanged;

        /// <summary>
        /// Invokes ReadingChanged with a sender chosen by the caller. The delegate is copied first,
        /// so a concurrent unsubscribe cannot make it null between the check and the call.
        /// </summary>
        protected unsafe void raise_ReadingChanged ( Object sender, OcaUint16ChangedEventArgs e )
        {
            System.EventHandler<OcaUint16ChangedEventArgs> eh = ReadingChanged;
            if ( eh != null )
            {
                eh ( sender, e );
            }
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return ( global::OcaNative.OcaRoot* )( m_native );
            }
        }

        protected unsafe void OnReadingChanged ( ushort sessionID,
                                global::OcaNative.OcaBlob* context,
                                uint emitterONo,
                                ushort reading,  //OcaUint16
                                OcaPropertyChangeType changeType )
        {
            OcaSessionID eSessionID;
            Oca.Occ.DataTypes.OcaBlob eContext;
            OcaONo eEmitterONo;
            OcaUint16 ereading;

            // Transform the args
            eSessionID = ( OcaSessionID )( sessionID );
            eContext = ( Oca.Occ.DataTypes.OcaBlob )( context );
            eEmitterONo = ( OcaONo )( emitterONo );
            ereading = ( OcaUint16 )( reading );

            // The native change type passes through int and byte before the managed enum cast,
            // keeping only the low 8 bits; the enums must share numbering, so native 2 arrives as
            // managed 2.
            var args = new OcaUint16ChangedEventArgs(      eSessionID,
                                                         eContext,
                                                         eEmitterONo,
                                                         ereading,
                                                         ( Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType )( ( byte )(
                                                           ( int )( changeType ) ) ) );

            // go through all subscribers
            System.EventHandler<OcaUint16ChangedEventArgs> eh = ReadingChanged;
            // Testing the local copy rather than the event keeps the null check and the invocation
            // on the same delegate.
            if( eh != null )
            {
                eh ( this, args );
            }
        }

        /// <summary>
        /// Internal route to the protected OnReadingChanged for code elsewhere in the assembly; the
        /// arguments pass through unchanged.
        /// </summary>
        internal unsafe void InternalOnReadingChanged ( ushort sessionID,
                             global::OcaNative.OcaBlob* context,
                             uint emitterONo,
                             ushort reading,
                             OcaPropertyChangeType changeType )
        {
            OnReadingChanged ( sessionID,
                                     context,
                                     emitterONo,
                                     reading,
                                     changeType );
        }
    }
}
