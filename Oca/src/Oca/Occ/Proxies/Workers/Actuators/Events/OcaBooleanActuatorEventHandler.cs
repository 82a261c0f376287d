/*
 * Carries boolean setting-change notifications from native-typed arguments to .NET subscribers.
 * Raw values enter through InternalOnSettingChanged, which forwards them to OnSettingChanged. That
 * method builds an OcaBooleanChangedEventArgs only when someone is subscribed, then invokes the
 * SettingChanged delegate with this handler as sender. Subscription and disposal follow the same
 * pattern as the other levels of the handler chain, with a native handler pointer exposed through
 * Native.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using System.Runtime.InteropServices;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Workers.Actuators.Events;
    /// <summary>
    /// Event data for a boolean setting change. The base holds the session, context, emitter and
    /// change type, and this class adds the new value.
    /// </summary>
    public class OcaBooleanChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaBoolean m_setting;

        public OcaBoolean Setting
        {
            get { return m_setting; }
        }


        internal OcaBooleanChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaBoolean setting,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_setting = setting;
        }
    }

    public partial class OcaBooleanActuatorEventHandler : OcaBasicActuatorEventHandler
    {
        EventHandler<OcaBooleanChangedEventArgs> m_SettingChangedHandlers;




        public event EventHandler<OcaBooleanChangedEventArgs> SettingChanged
        {
            // Synchronized locks on this handler instance, so concurrent add and remove calls
            // cannot lose a delegate while combining.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_SettingChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_SettingChangedHandlers -= value; }
        }
        /// <summary>
        /// Unlike OnSettingChanged, this lets the caller pick the sender and supply ready-made
        /// args. It does nothing when no handler is attached.
        /// </summary>
        protected void raise_SettingChanged(
            object sender,
            OcaBooleanChangedEventArgs args
            )
        {
            // Copying the delegate to a local means a handler removed on another thread after the
            // null check cannot cause a null invocation.
            var l_Handler = m_SettingChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }


        bool m_bDisposed = false;
        unsafe global::OcaNative.OcaBooleanActuatorProxy.EventHandler* m_native;
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// MarshalAs U1 marshals setting as a one-byte boolean. Every argument arrives in its
        /// native form and is cast to a managed type only below.
        /// </summary>
        protected unsafe void OnSettingChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            [MarshalAs(UnmanagedType.U1)] bool setting,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaBooleanChangedEventArgs> l_Handler = m_SettingChangedHandlers;

            // With no subscribers nothing is converted, so the context blob pointer is never cast
            // to a managed OcaBlob.
            if (l_Handler != null)
            {
                OcaBooleanChangedEventArgs l_Args = new OcaBooleanChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaBoolean)setting,
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }


        /// <summary>
        /// Internal so other code in the assembly can reach the protected OnSettingChanged. Every
        /// argument is passed through unchanged.
        /// </summary>
        internal unsafe void InternalOnSettingChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            [MarshalAs(UnmanagedType.U1)] bool setting,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnSettingChanged(
                sessionID,
                context,
                emitterONo,
                setting,
                changeType
                );
        }


        private void DisposeManagedResources()
        {
            if (!m_bDisposed)
            {
                DisposeUnmanagedResources();
            }
            m_bDisposed = true;
        }


        /// <summary>
        /// The explicit path goes through DisposeManagedResources, which checks m_bDisposed. Either
        /// way, the finally block hands disposal to the basic actuator handler even if this level
        /// throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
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
                    DisposeUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
