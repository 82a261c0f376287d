/*
 * Turns change notifications for an 8-bit integer setting into a managed SettingChanged event, and
 * releases the native handler object behind that event when disposed. Code in the assembly calls
 * InternalOnSettingChanged with raw native values. OnSettingChanged wraps those values in managed
 * types, packs them into an OcaInt8ChangedEventArgs and invokes the subscribers synchronously.
 * Inherited code sees the native handler pointer only through the Native property. Dispose
 * releases the handler and then hands over to the base class on both the managed path and the
 * finalizer path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Read-only payload for SettingChanged: the base keeps the session, context, emitter and
    /// change type, and this type adds the new setting value.
    /// </summary>
    public class OcaInt8ChangedEventArgs : PropertyChangedEventArgs
    {
        private OcaInt8 m_setting;
        public OcaInt8 Setting
        {
            get
            {
                return m_setting;
            }
        }
        /// <summary>
        /// Internal, so only this assembly can build these arguments; the setting is stored as
        /// given, with no range check.
        /// </summary>
        internal OcaInt8ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaInt8 setting, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_setting = setting;
        }
    }

    public partial class OcaInt8ActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        /// <summary>
        /// Lets a repeated managed Dispose skip ReleaseNative, so the native handler is not
        /// released twice on that path.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Native event handler object; inherited code reaches it only as an OcaRoot* through
        /// Native.
        /// </summary>
        private unsafe global::OcaNative.OcaInt8ActuatorProxy.EventHandler* m_native;

        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            // Reached only if ReleaseNative returns normally, so a throwing release leaves the
            // flag false and a later Dispose tries again.
            m_bDisposed = true;
        }

        /// <summary>
        /// Synchronized makes the add and remove accessors lock on this instance, so concurrent
        /// subscribe and unsubscribe calls are serialized.
        /// </summary>
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event EventHandler<OcaInt8ChangedEventArgs> SettingChanged;

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        protected unsafe void OnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, sbyte setting, OcaPropertyChangeType changeType)
        {
            System.EventHandler<OcaInt8ChangedEventArgs> handler;
            OcaInt8ChangedEventArgs args;
            OcaSessionID var_sessionID = (OcaSessionID)sessionID;
            // A cast from a pointer to a class type must use OcaBlob's own explicit conversion
            // from the native blob.
            Oca.Occ.DataTypes.OcaBlob var_context = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo var_emitterONo = (OcaONo)emitterONo;
            OcaInt8 var_setting = (OcaInt8)setting;
            // The change type is narrowed to byte and then cast to the managed enum, so only its
            // numeric code crosses over.
            args = new OcaInt8ChangedEventArgs(var_sessionID, var_context, var_emitterONo, var_setting, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)changeType));
            // The delegate is copied into a local before the null check, so a subscriber removed
            // in between cannot leave a null delegate to invoke.
            handler = SettingChanged;
            if (handler != null)
            {
                // Subscribers run on the calling thread before this method returns; an exception
                // from one stops the rest and reaches the caller of InternalOnSettingChanged.
                handler(this, args);
            }
        }

        /// <summary>
        /// Forwarding entry point so that code elsewhere in the assembly can raise the event while
        /// OnSettingChanged stays protected.
        /// </summary>
        internal unsafe void InternalOnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, sbyte setting, OcaPropertyChangeType changeType)
        {
            OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // In both branches this class releases its native handler first, and the finally block
            // makes the base cleanup run even if that release throws.
            if ((disposing))
            {
                // Normal managed Dispose()
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer
                try
                {
                    // Calls ReleaseNative directly rather than going through DisposeManaged.
                    ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
