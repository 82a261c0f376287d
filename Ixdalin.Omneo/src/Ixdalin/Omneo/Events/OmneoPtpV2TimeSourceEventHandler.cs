/*
 * Exposes eight property-change events for a PTPv2 time source proxy and carries native change
 * notifications toward them. Each event keeps its subscribers in a volatile delegate field, with
 * add and remove accessors that lock on the instance and a protected raise method that invokes a
 * snapshot of that field. The internal callback methods take a session ID, a context blob pointer,
 * an emitter object number, the new value and a change type, convert the value where needed and
 * pass all five to matching On* methods declared in another part of this partial class. Disposal
 * shares the m_bDisposed flag and CleanUp with those other parts.
 */
using Oca;
using Oca.Occ.Proxies.Agents.Events;
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.Omneo.Events
{
    unsafe public partial class OmneoPtpV2TimeSourceEventHandler : OcaTimeSourceEventHandler
    {
        #region Disposal

        /// <summary>
        /// Runs CleanUp at most once across repeated explicit disposals: the flag is tested before
        /// cleanup and set after it, so a second call skips the work. If CleanUp throws, the flag
        /// assignment is never reached, so it stays false and a later Dispose(true) tries CleanUp
        /// again.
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
        /// Explicit disposal (true) goes through DestroyInstance and so respects the disposed flag,
        /// while the finalizer path (false) calls CleanUp directly without reading or setting that
        /// flag. In both branches the finally block passes the same flag to the base
        /// OcaTimeSourceEventHandler, so base teardown still runs when cleanup throws. On .NET
        /// Framework the attribute also lets this method's handlers see corrupted-state exceptions
        /// raised during cleanup.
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


        #region ModeChanged event

        /// <summary>
        /// Backing delegate for ModeChanged; it is null while nobody is subscribed. Volatile makes
        /// raise_ModeChanged read the latest delegate written by the locked accessors, even from
        /// another thread.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2ModeEventArgs> m_ModeChanged;

        public event global::System.EventHandler<OmneoPtpV2ModeEventArgs> ModeChanged
        {
            // Synchronized makes add and remove lock on this instance, so two subscriptions made
            // at the same moment cannot both read the old delegate and lose one of them. Combine
            // with a null field returns the new handler itself, and Remove takes out the last
            // matching entry and gives null once the list is empty.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ModeChanged = (global::System.EventHandler<OmneoPtpV2ModeEventArgs>)global::System.Delegate.Combine(m_ModeChanged, value);

                // GC.KeepAlive keeps the instance reachable until the new delegate has been
                // stored, so its finalizer cannot run CleanUp partway through the accessor.
                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ModeChanged = (global::System.EventHandler<OmneoPtpV2ModeEventArgs>)global::System.Delegate.Remove(m_ModeChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Copies the field once into a local, so a handler removed on another thread between the
        /// null check and the call cannot turn the call into a null dereference. Handlers run in
        /// order on the caller's thread, and an exception from one of them stops the rest.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_ModeChanged(object sender, OmneoPtpV2ModeEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2ModeEventArgs> eh = this.m_ModeChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region SlaveOnlyChanged event

        /// <summary>
        /// Backing delegate for SlaveOnlyChanged; it uses the same locked-accessor and
        /// snapshot-raise scheme as ModeChanged.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2SlaveOnlyEventArgs> m_SlaveOnlyChanged;

        public event global::System.EventHandler<OmneoPtpV2SlaveOnlyEventArgs> SlaveOnlyChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_SlaveOnlyChanged = (global::System.EventHandler<OmneoPtpV2SlaveOnlyEventArgs>)global::System.Delegate.Combine(m_SlaveOnlyChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_SlaveOnlyChanged = (global::System.EventHandler<OmneoPtpV2SlaveOnlyEventArgs>)global::System.Delegate.Remove(m_SlaveOnlyChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_SlaveOnlyChanged(object sender, OmneoPtpV2SlaveOnlyEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2SlaveOnlyEventArgs> eh = this.m_SlaveOnlyChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region Priority1Changed event

        /// <summary>
        /// Backing delegate for Priority1Changed; it is null with no subscribers and is read once
        /// per raise.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2Priority1EventArgs> m_Priority1Changed;

        public event global::System.EventHandler<OmneoPtpV2Priority1EventArgs> Priority1Changed
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_Priority1Changed = (global::System.EventHandler<OmneoPtpV2Priority1EventArgs>)global::System.Delegate.Combine(m_Priority1Changed, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_Priority1Changed = (global::System.EventHandler<OmneoPtpV2Priority1EventArgs>)global::System.Delegate.Remove(m_Priority1Changed, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_Priority1Changed(object sender, OmneoPtpV2Priority1EventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2Priority1EventArgs> eh = this.m_Priority1Changed;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region Priority2Changed event

        /// <summary>
        /// Backing delegate for Priority2Changed, kept apart from Priority1Changed so each priority
        /// has its own subscriber list.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2Priority2EventArgs> m_Priority2Changed;

        public event global::System.EventHandler<OmneoPtpV2Priority2EventArgs> Priority2Changed
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_Priority2Changed = (global::System.EventHandler<OmneoPtpV2Priority2EventArgs>)global::System.Delegate.Combine(m_Priority2Changed, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_Priority2Changed = (global::System.EventHandler<OmneoPtpV2Priority2EventArgs>)global::System.Delegate.Remove(m_Priority2Changed, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_Priority2Changed(object sender, OmneoPtpV2Priority2EventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2Priority2EventArgs> eh = this.m_Priority2Changed;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region DomainNumberChanged event

        /// <summary>
        /// Backing delegate for DomainNumberChanged, updated only inside the instance-locked
        /// accessors.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2DomainNumberEventArgs> m_DomainNumberChanged;

        public event global::System.EventHandler<OmneoPtpV2DomainNumberEventArgs> DomainNumberChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_DomainNumberChanged = (global::System.EventHandler<OmneoPtpV2DomainNumberEventArgs>)global::System.Delegate.Combine(m_DomainNumberChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_DomainNumberChanged = (global::System.EventHandler<OmneoPtpV2DomainNumberEventArgs>)global::System.Delegate.Remove(m_DomainNumberChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_DomainNumberChanged(object sender, OmneoPtpV2DomainNumberEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2DomainNumberEventArgs> eh = this.m_DomainNumberChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region SyncIntervalChanged event

        /// <summary>
        /// Backing delegate for SyncIntervalChanged; its event args carry the signed value produced
        /// by InternalOnSyncIntervalChanged.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2SyncIntervalEventArgs> m_SyncIntervalChanged;

        public event global::System.EventHandler<OmneoPtpV2SyncIntervalEventArgs> SyncIntervalChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_SyncIntervalChanged = (global::System.EventHandler<OmneoPtpV2SyncIntervalEventArgs>)global::System.Delegate.Combine(m_SyncIntervalChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_SyncIntervalChanged = (global::System.EventHandler<OmneoPtpV2SyncIntervalEventArgs>)global::System.Delegate.Remove(m_SyncIntervalChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_SyncIntervalChanged(object sender, OmneoPtpV2SyncIntervalEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2SyncIntervalEventArgs> eh = this.m_SyncIntervalChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region AnnounceIntervalChanged event

        /// <summary>
        /// Backing delegate for AnnounceIntervalChanged; like the sync interval, its value reaches
        /// the On* method as a signed byte.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2AnnounceIntervalEventArgs> m_AnnounceIntervalChanged;

        public event global::System.EventHandler<OmneoPtpV2AnnounceIntervalEventArgs> AnnounceIntervalChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_AnnounceIntervalChanged = (global::System.EventHandler<OmneoPtpV2AnnounceIntervalEventArgs>)global::System.Delegate.Combine(m_AnnounceIntervalChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_AnnounceIntervalChanged = (global::System.EventHandler<OmneoPtpV2AnnounceIntervalEventArgs>)global::System.Delegate.Remove(m_AnnounceIntervalChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_AnnounceIntervalChanged(object sender, OmneoPtpV2AnnounceIntervalEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2AnnounceIntervalEventArgs> eh = this.m_AnnounceIntervalChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region MulticastPortTtlChanged event

        /// <summary>
        /// Backing delegate for MulticastPortTtlChanged, the last of the eight per-property
        /// subscriber lists.
        /// </summary>
        volatile global::System.EventHandler<OmneoPtpV2MulticastPortTtlEventArgs> m_MulticastPortTtlChanged;

        public event global::System.EventHandler<OmneoPtpV2MulticastPortTtlEventArgs> MulticastPortTtlChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_MulticastPortTtlChanged = (global::System.EventHandler<OmneoPtpV2MulticastPortTtlEventArgs>)global::System.Delegate.Combine(m_MulticastPortTtlChanged, value);

                global::System.GC.KeepAlive(this);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_MulticastPortTtlChanged = (global::System.EventHandler<OmneoPtpV2MulticastPortTtlEventArgs>)global::System.Delegate.Remove(m_MulticastPortTtlChanged, value);

                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected void raise_MulticastPortTtlChanged(object sender, OmneoPtpV2MulticastPortTtlEventArgs e)
        {
            global::System.EventHandler<OmneoPtpV2MulticastPortTtlEventArgs> eh = this.m_MulticastPortTtlChanged;

            if (eh != null) {
                eh(sender, e);
            }
        }
        #endregion

        #region Host invoked callbacks

        /// <summary>
        /// The mode arrives already typed as OmneoPtpv2Mode, so it is passed on without conversion,
        /// together with the session, context, emitter and change type.
        /// </summary>
        internal void InternalOnModeChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::Ixdalin.Omneo.DataTypes.OmneoPtpv2Mode response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::Ixdalin.Omneo.DataTypes.OmneoPtpv2Mode mode = response;

            OnModeChanged(sessionID, context, emitterONo, mode, changeType);
        }

        /// <summary>
        /// MarshalAs U1 reads the native flag as a single byte, where any nonzero byte means true,
        /// instead of the default four-byte Win32 BOOL.
        /// </summary>
        internal void InternalOnSlaveOnlyChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, [MarshalAs(UnmanagedType.U1)]global::System.Boolean response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.Boolean slaveOnly = response;

            OnSlaveOnlyChanged(sessionID, context, emitterONo, slaveOnly, changeType);
        }

        /// <summary>
        /// Both priorities and the domain number arrive as unsigned bytes from 0 to 255 and are
        /// passed on unchanged.
        /// </summary>
        internal void InternalOnPriority1Changed(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.Byte priority1 = response;

            OnPriority1Changed(sessionID, context, emitterONo, priority1, changeType);
        }

        internal void InternalOnPriority2Changed(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.Byte priority2 = response;

            OnPriority2Changed(sessionID, context, emitterONo, priority2, changeType);
        }

        internal void InternalOnDomainNumberChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.Byte domainNumber = response;

            OnDomainNumberChanged(sessionID, context, emitterONo, domainNumber, changeType);
        }

        /// <summary>
        /// The interval arrives as an unsigned byte, and the cast reinterprets its bits as signed
        /// in the default unchecked context. For example, 254 becomes -2, 128 becomes -128, and 0
        /// to 127 keep their values.
        /// </summary>
        internal void InternalOnSyncIntervalChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.SByte syncInterval = (global::System.SByte)response;

            OnSyncIntervalChanged(sessionID, context, emitterONo, syncInterval, changeType);
        }

        /// <summary>
        /// Reinterprets the byte as signed in the same way as the sync interval, so 255 is passed
        /// on as -1.
        /// </summary>
        internal void InternalOnAnnounceIntervalChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.SByte announceInterval = (global::System.SByte)response;

            OnAnnounceIntervalChanged(sessionID, context, emitterONo, announceInterval, changeType);
        }

        /// <summary>
        /// The TTL stays unsigned, unlike the two interval values, so its full range of 0 to 255
        /// passes through unchanged.
        /// </summary>
        internal void InternalOnMulticastPortTtlChanged(global::System.UInt16 sessionID, global::OcaNative.OcaBlob* context, global::System.UInt32 emitterONo, global::System.Byte response, global::Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            global::System.Byte ttl = response;

            OnMulticastPortTtlChanged(sessionID, context, emitterONo, ttl, changeType);
        }
        #endregion
    }
}
