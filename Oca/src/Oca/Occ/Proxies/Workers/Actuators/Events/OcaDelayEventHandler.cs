/*
 * Delivers delay-time change notifications to .NET subscribers of DelayTimeChanged. Raw values
 * come in through InternalOnDelayTimeChanged and pass unchanged to OnDelayTimeChanged. There they
 * are wrapped in an OcaDelayTimeChangedEventArgs, with the float time cast to OcaTimeInterval,
 * before the delegate is called with this handler as sender. This class derives directly from the
 * actuator handler, not the basic actuator one, and keeps its own native handler pointer and
 * disposal flag.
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
    /// Event data for a delay-time change. The constructor's time argument becomes DelayTime.
    /// </summary>
    public class OcaDelayTimeChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        OcaTimeInterval m_delayTime;

        public OcaTimeInterval DelayTime
        {
            get { return m_delayTime; }
        }


        internal OcaDelayTimeChangedEventArgs(
            OcaSessionID sessionID,
            OcaBlob context,
            OcaONo emitterONo,
            OcaTimeInterval time,
            OcaPropertyChangeType changeType
            ) : base(
                              sessionID,
                              context,
                              emitterONo,
                              changeType
                              )
        {
            m_delayTime = time;
        }
    }

    public partial class OcaDelayEventHandler : OcaActuatorEventHandler
    {
        EventHandler<OcaDelayTimeChangedEventArgs> m_DelayTimeChangedHandlers;




        public event EventHandler<OcaDelayTimeChangedEventArgs> DelayTimeChanged
        {
            // Synchronized add and remove lock on this instance, so two threads subscribing at
            // once both end up in the delegate list.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_DelayTimeChangedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_DelayTimeChangedHandlers -= value; }
        }
        /// <summary>
        /// Invokes the current subscribers with a sender chosen by the caller. It is a no-op when
        /// none are attached.
        /// </summary>
        protected void raise_DelayTimeChanged(
            object sender,
            OcaDelayTimeChangedEventArgs args
            )
        {
            // Reads the field once, so the null check and the call see the same delegate even if
            // another thread unsubscribes in between.
            var l_Handler = m_DelayTimeChangedHandlers;

            if (l_Handler != null)
            {
                l_Handler(sender, args);
            }
        }


        bool m_bDisposed = false;
        unsafe global::OcaNative.OcaDelayProxy.EventHandler* m_native;
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        /// <summary>
        /// Receives the time as a native float. A value such as 0.25 is cast to OcaTimeInterval
        /// only if there is at least one subscriber.
        /// </summary>
        protected unsafe void OnDelayTimeChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float time,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            EventHandler<OcaDelayTimeChangedEventArgs> l_Handler = m_DelayTimeChangedHandlers;

            // The args object is allocated only when a subscriber exists, so unobserved changes
            // cost no conversions.
            if (l_Handler != null)
            {
                OcaDelayTimeChangedEventArgs l_Args = new OcaDelayTimeChangedEventArgs(
                    (OcaSessionID)sessionID,
                    (OcaBlob)context,
                    (OcaONo)emitterONo,
                    (OcaTimeInterval)time,
                    (OcaPropertyChangeType)changeType
                    );

                l_Handler(this, l_Args);
            }
        }


        /// <summary>
        /// Internal entry point that forwards to the protected OnDelayTimeChanged, giving code in
        /// the assembly access to that path. It passes all five arguments as received.
        /// </summary>
        internal unsafe void InternalOnDelayTimeChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float time,
            global::OcaNative.OcaPropertyChangeType changeType
            )
        {
            OnDelayTimeChanged(
                sessionID,
                context,
                emitterONo,
                time,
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
        /// Disposing true releases through DisposeManagedResources, which is guarded by
        /// m_bDisposed. Disposing false calls DisposeUnmanagedResources directly. Both paths finish
        /// in a finally block that calls the actuator handler's Dispose with the same flag.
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
