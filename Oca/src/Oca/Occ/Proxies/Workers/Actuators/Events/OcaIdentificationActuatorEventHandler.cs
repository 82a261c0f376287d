/*
 * Surfaces native changes to the active state of an identification actuator as the managed
 * ActiveChanged event. InternalOnActiveChanged passes the raw callback values to OnActiveChanged.
 * That method converts them to OCA types, wraps them in OcaIdentificationActiveChangedEventArgs
 * and invokes the subscribers with the handler as sender. Disposing releases the native handler
 * held in m_native.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using Oca.Occ.Proxies;
    using Oca.Occ.Proxies.Events;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;

    /// <summary>
    /// Holds the reported active state alongside the base class's session, context, emitter and
    /// change type.
    /// </summary>
    public class OcaIdentificationActiveChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaBoolean m_active;

        public OcaBoolean Active
        {
            get { return m_active; }
        }

        internal OcaIdentificationActiveChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaBoolean active, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_active = active;
        }
    }

    public unsafe partial class OcaIdentificationActuatorEventHandler : OcaActuatorEventHandler
    {
        private bool m_bDisposed;
        private global::OcaNative.OcaIdentificationActuatorProxy.EventHandler* m_native;

        /// <summary>
        /// The flag is set only after ReleaseNative returns. If that call throws, m_bDisposed stays
        /// false and the next managed dispose calls ReleaseNative again.
        /// </summary>
        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaIdentificationActiveChangedEventArgs> ActiveChanged;

        [SpecialName]
        protected void raise_ActiveChanged(object sender, OcaIdentificationActiveChangedEventArgs e)
        {
            EventHandler<OcaIdentificationActiveChangedEventArgs> handler = ActiveChanged;
            if (handler != null) handler(sender, e);
        }

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// MarshalAs U1 marshals the flag as a single byte rather than the default four-byte Win32
        /// BOOL, so a one-byte native bool is read correctly.
        /// </summary>
        protected void OnActiveChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] global::System.Boolean active, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            // Wraps the marshalled bool in OcaBoolean through its explicit conversion.
            OcaBoolean parameter3 = (OcaBoolean)active;
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaIdentificationActiveChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            // The local copy keeps an unsubscribe on another thread, made between the null test
            // and the call, from causing a NullReferenceException.
            EventHandler<OcaIdentificationActiveChangedEventArgs> handler = ActiveChanged;
            if (handler != null) handler(this, evtArgs);
        }

        internal void InternalOnActiveChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)] global::System.Boolean active, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnActiveChanged(sessionID, context, emitterONo, active, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // When disposing is true, the call goes through the guarded ReleaseManaged. When
                // it is false, ReleaseNative is called directly, and m_bDisposed is neither read
                // nor set.
                if (disposing)
                    ReleaseManaged();
                else
                    ReleaseNative();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
