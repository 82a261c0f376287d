/*
 * Exposes a single SerialNumberChanged event for a serial number agent proxy and passes native
 * serial-number notifications to OnSerialNumberChanged, which is declared in another part of this
 * partial class. Subscribing, raising and disposal follow the same pattern as the PTPv2 handler:
 * instance-locked accessors, a raise from a snapshot and CleanUp guarded by a flag, with disposal
 * of the OcaAgentEventHandler base in a finally block.
 */
using Oca;
using Oca.Occ.Proxies.Agents.Events;
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.Omneo.Events
{
    unsafe public partial class OmneoSerialNumberAgentEventHandler : OcaAgentEventHandler
    {
        #region Disposal

        /// <summary>
        /// CleanUp runs only while the flag is clear. If it throws, the flag stays unset and a
        /// later explicit Dispose retries it.
        /// </summary>
        private void DestroyInstance()
        {
            if (!m_bDisposed)
            {
                CleanUp();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// The finalizer path calls CleanUp without the flag check, and each branch still disposes
        /// the base with the same flag when cleanup throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {

            if (disposing)
            {
                try
                {
                    DestroyInstance();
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
                    CleanUp();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion


        #region SerialNumberChanged event

        /// <summary>
        /// Backing delegate for SerialNumberChanged; it is null until a handler is added.
        /// </summary>
        volatile global::System.EventHandler<OmneoSerialNumberEventArgs> m_SerialNumberChanged;

        public event global::System.EventHandler<OmneoSerialNumberEventArgs> SerialNumberChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_SerialNumberChanged = (global::System.EventHandler<OmneoSerialNumberEventArgs>)global::System.Delegate.Combine(m_SerialNumberChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_SerialNumberChanged = (global::System.EventHandler<OmneoSerialNumberEventArgs>)global::System.Delegate.Remove(m_SerialNumberChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Invokes a snapshot, so a concurrent unsubscribe cannot leave a null delegate between the
        /// check and the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_SerialNumberChanged(object sender, OmneoSerialNumberEventArgs e)
        {
            global::System.EventHandler<OmneoSerialNumberEventArgs> eh = this.m_SerialNumberChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region Host invoked callbacks

        /// <summary>
        /// Passes the native string pointer on as received, so this method neither reads nor copies
        /// the serial number.
        /// </summary>
        internal void InternalOnSerialNumberChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::OcaNative.OcaString* response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            OnSerialNumberChanged(sessionID, context, emitterONo, response, changeType);
        }
        #endregion
    }
}
