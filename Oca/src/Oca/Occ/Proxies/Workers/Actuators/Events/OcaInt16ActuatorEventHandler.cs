/*
 * Holds two managed handlers, one for 16-bit and one for 32-bit integer actuators, that turn
 * native setting-change callbacks into SettingChanged events. Both follow the same path:
 * InternalOnSettingChanged forwards the raw callback values to OnSettingChanged. That method
 * converts them to OCA types, wraps them in OcaInt16ChangedEventArgs or OcaInt32ChangedEventArgs
 * and invokes the subscribers. Each handler keeps its own native pointer and disposal flag, and
 * the two share no state.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.Proxies;
    using Oca.Occ.Proxies.Events;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;

    public unsafe partial class OcaInt16ActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        private bool m_bDisposed;
        /// <summary>
        /// Typed pointer to the native 16-bit event handler; the Native property exposes it to the
        /// base class as an OcaRoot pointer.
        /// </summary>
        private global::OcaNative.OcaInt16ActuatorProxy.EventHandler* m_native;

        /// <summary>
        /// Guards ReleaseNative so that repeated managed disposes release the native handler only
        /// once.
        /// </summary>
        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaInt16ChangedEventArgs> SettingChanged;

        /// <summary>
        /// Raise method for SettingChanged, marked by SpecialName and the raise_ name. The caller
        /// supplies the sender and the finished args instead of raw native values.
        /// </summary>
        [SpecialName]
        protected void raise_SettingChanged(object sender, OcaInt16ChangedEventArgs e)
        {
            EventHandler<OcaInt16ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(sender, e);
        }

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// Builds the args even when nobody has subscribed; only the null check further down
        /// decides whether any handler is called.
        /// </summary>
        protected void OnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int16 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            OcaInt16 parameter3 = (OcaInt16)setting;
            // The native enum is cast through its byte value, so the managed OcaPropertyChangeType
            // carries the same number.
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaInt16ChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            // A local copy means an unsubscribe on another thread cannot null the delegate between
            // the test and the call.
            EventHandler<OcaInt16ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(this, evtArgs);
        }

        internal void InternalOnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int16 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // A true argument uses the once-only ReleaseManaged; a false argument calls
                // ReleaseNative without consulting m_bDisposed.
                if (disposing)
                    ReleaseManaged();
                else
                    ReleaseNative();
            }
            finally
            {
                // In finally, so the base class disposes even if the native release throws.
                base.Dispose(disposing);
            }
        }
    }

    public unsafe partial class OcaInt32ActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        private bool m_bDisposed;
        /// <summary>
        /// Pointer to the native 32-bit handler, kept apart from the 16-bit class's pointer.
        /// </summary>
        private global::OcaNative.OcaInt32ActuatorProxy.EventHandler* m_native;

        /// <summary>
        /// Calls ReleaseNative only while m_bDisposed is still false, then sets the flag.
        /// </summary>
        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaInt32ChangedEventArgs> SettingChanged;

        [SpecialName]
        protected void raise_SettingChanged(object sender, OcaInt32ChangedEventArgs e)
        {
            EventHandler<OcaInt32ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(sender, e);
        }

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// Same conversion as in the 16-bit handler, except that the Int32 setting is wrapped in
        /// OcaInt32.
        /// </summary>
        protected void OnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int32 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            OcaInt32 parameter3 = (OcaInt32)setting;
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaInt32ChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            EventHandler<OcaInt32ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(this, evtArgs);
        }

        /// <summary>
        /// Internal entry that lets assembly code hand a native callback to the protected
        /// OnSettingChanged.
        /// </summary>
        internal void InternalOnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int32 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
        }

        /// <summary>
        /// The attribute lets corrupted-state exceptions from native code reach this method, so the
        /// finally below still runs for them.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The managed path is guarded by m_bDisposed; the other path calls ReleaseNative
                // directly.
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
