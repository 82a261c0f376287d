/*
 * Converts native setting-change callbacks for a 64-bit floating-point actuator into a managed
 * event. InternalOnSettingChanged forwards the raw session ID, context blob pointer, emitter
 * object number, double value and change type to OnSettingChanged. That method converts each value
 * to its OCA type, wraps them in OcaFloat64ChangedEventArgs and raises SettingChanged with the
 * handler as sender.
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
    using Oca.Occ.DataTypes.Worker;

    /// <summary>
    /// Carries the new value, while session, context, emitter and change type are kept by
    /// PropertyChangedEventArgs. The constructor is internal, so only this assembly can create one.
    /// </summary>
    public class OcaFloat64ChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaFloat64 m_setting;

        public OcaFloat64 Setting
        {
            get { return m_setting; }
        }

        internal OcaFloat64ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat64 setting, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_setting = setting;
        }
    }

    public unsafe partial class OcaFloat64ActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        /// <summary>
        /// Lets ReleaseManaged call ReleaseNative at most once across repeated managed disposes.
        /// </summary>
        private bool m_bDisposed;
        private global::OcaNative.OcaFloat64ActuatorProxy.EventHandler* m_native;

        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaFloat64ChangedEventArgs> SettingChanged;

        [SpecialName]
        protected void raise_SettingChanged(object sender, OcaFloat64ChangedEventArgs e)
        {
            EventHandler<OcaFloat64ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Gives the base class the typed native pointer as an OcaRoot pointer; the cast only
        /// reinterprets the address.
        /// </summary>
        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        protected void OnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Double setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            OcaFloat64 parameter3 = (OcaFloat64)setting;
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaFloat64ChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            // The delegate is read into a local first, so an unsubscribe on another thread between
            // the null test and the call cannot throw. With no subscribers, the args are built and
            // then dropped.
            EventHandler<OcaFloat64ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(this, evtArgs);
        }

        internal void InternalOnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Double setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // A true argument goes through the once-only guard in ReleaseManaged; a false
                // argument calls ReleaseNative directly and leaves m_bDisposed untouched.
                if (disposing)
                    ReleaseManaged();
                else
                    ReleaseNative();
            }
            finally
            {
                // Sits in finally so base cleanup runs even if releasing the native handler
                // throws.
                base.Dispose(disposing);
            }
        }
    }
}
