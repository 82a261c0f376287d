/*
 * Raises SettingChanged for a 64-bit integer actuator when the native layer reports a setting
 * change. The raw callback goes through InternalOnSettingChanged to OnSettingChanged, which wraps
 * the converted values in OcaInt64ChangedEventArgs. Dispose releases the native handler in
 * m_native, and base.Dispose always runs afterwards.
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

    public unsafe partial class OcaInt64ActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        private bool m_bDisposed;
        private global::OcaNative.OcaInt64ActuatorProxy.EventHandler* m_native;

        /// <summary>
        /// m_bDisposed is set after ReleaseNative. If that call throws, the flag stays false and
        /// the next managed dispose calls ReleaseNative again.
        /// </summary>
        private void ReleaseManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        public event EventHandler<OcaInt64ChangedEventArgs> SettingChanged;

        [SpecialName]
        protected void raise_SettingChanged(object sender, OcaInt64ChangedEventArgs e)
        {
            EventHandler<OcaInt64ChangedEventArgs> handler = SettingChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Reinterprets the typed handler pointer as an OcaRoot pointer for the base class.
        /// </summary>
        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        protected void OnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int64 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OcaSessionID parameter0 = (OcaSessionID)sessionID;
            OcaBlob parameter1 = (OcaBlob)context;
            OcaONo parameter2 = (OcaONo)emitterONo;
            // The native long becomes OcaInt64 through that type's explicit conversion.
            OcaInt64 parameter3 = (OcaInt64)setting;
            OcaPropertyChangeType parameter4 = (OcaPropertyChangeType)(byte)changeType;

            var evtArgs = new OcaInt64ChangedEventArgs(parameter0, parameter1, parameter2, parameter3, parameter4);
            EventHandler<OcaInt64ChangedEventArgs> handler = SettingChanged;
            // Reading into a local before the null test keeps a concurrent unsubscribe from making
            // the call throw.
            if (handler != null) handler(this, evtArgs);
        }

        internal void InternalOnSettingChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Int64 setting, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only the disposing-true path is guarded by m_bDisposed.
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
