/*
 * Bridges native change notifications from an 8-bit integer sensor to the managed ReadingChanged
 * event, and releases the native event-handler object through the Dispose pattern. A notification
 * enters at InternalOnReadingChanged and passes unchanged to OnReadingChanged. There it is
 * converted field by field from native types (ushort session, blob pointer, uint object number,
 * sbyte reading) into Oca data types and delivered as an OcaInt8ChangedEventArgs, with this
 * handler as sender. Dispose(true) goes through Destroy and the m_bDisposed flag, Dispose(false)
 * calls ReleaseNative directly, and both finish with the base class Dispose.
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
    public partial class OcaInt8SensorEventHandler : OcaBasicSensorEventHandler
    {
        private bool m_bDisposed;

        /// <summary>
        /// Typed pointer to the native event-handler object; the Native property hands it to the
        /// base class as the common OcaRoot pointer.
        /// </summary>
        private unsafe global::OcaNative.OcaInt8SensorProxy.EventHandler* m_native;

        private void Destroy ( )
        {
            if ( !m_bDisposed )
            {
                ReleaseNative ( );
            }
            m_bDisposed = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ( Boolean disposing )
        {
            // disposing is true for an explicit Dispose call, which may touch managed state such
            // as m_bDisposed; false is the finalizer path, which only releases the native side.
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

        public unsafe event System.EventHandler<OcaInt8ChangedEventArgs> ReadingChanged;

        /// <summary>
        /// Unlike OnReadingChanged, which always passes this as sender, this method lets the caller
        /// choose the sender. The delegate is copied to a local so that an unsubscribe on another
        /// thread between the null check and the call cannot leave it null.
        /// </summary>
        protected unsafe void raise_ReadingChanged ( Object sender, OcaInt8ChangedEventArgs e )
        {
            System.EventHandler<OcaInt8ChangedEventArgs> eh = ReadingChanged;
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
                                sbyte reading,  //OcaInt8
                                OcaPropertyChangeType changeType )
        {
            OcaSessionID eSessionID;
            Oca.Occ.DataTypes.OcaBlob eContext;
            OcaONo eEmitterONo;
            OcaInt8 ereading;

            // Transform the args
            eSessionID = ( OcaSessionID )( sessionID );
            eContext = ( Oca.Occ.DataTypes.OcaBlob )( context );
            eEmitterONo = ( OcaONo )( emitterONo );
            ereading = ( OcaInt8 )( reading );

            // The native change type is narrowed through int to byte before the enum cast, so the
            // managed enum must share the native numbering; for example, native 1 arrives as
            // managed 1.
            var args = new OcaInt8ChangedEventArgs(      eSessionID,
                                                         eContext,
                                                         eEmitterONo,
                                                         ereading,
                                                         ( Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType )( ( byte )(
                                                           ( int )( changeType ) ) ) );

            // go through all subscribers
            System.EventHandler<OcaInt8ChangedEventArgs> eh = ReadingChanged;
            if( eh != null )
            {
                eh ( this, args );
            }
        }

        /// <summary>
        /// Internal entry point that lets code elsewhere in the assembly reach the protected
        /// OnReadingChanged; it adds no logic of its own.
        /// </summary>
        internal unsafe void InternalOnReadingChanged ( ushort sessionID,
                             global::OcaNative.OcaBlob* context,
                             uint emitterONo,
                             sbyte reading,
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
