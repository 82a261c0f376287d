/*
 * Creates and owns the native manager event handler. The constructor allocates a native block,
 * constructs the handler in it and stores the pointer. Native exposes that pointer to the root
 * handler, and Dispose releases it. If construction fails partway, the block is freed and
 * base.Dispose(true) runs before the exception leaves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Oca.Occ.Proxies.Managers.Events
{
    // OcaManagerEventHandler
    public partial class OcaManagerEventHandler : Oca.Occ.Proxies.Events.OcaRootEventHandler
    {
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaManagerProxy.EventHandler* m_native;

        /// <summary>
        /// The base constructor has already received role before the null check here. A null role
        /// therefore still reaches the base class, and only then triggers ArgumentNullException
        /// followed by base.Dispose(true).
        /// </summary>
        public unsafe OcaManagerEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role) : base(objectNumber, lockable, role)
        {
            m_bDisposed = false;
            m_native = default(global::OcaNative.OcaManagerProxy.EventHandler*);
            bool constructed = false;
            try
            {
                if ((object)role == null)
                    throw new System.ArgumentNullException("role");
                global::OcaNative.OcaManagerProxy.EventHandler* memory;
                // If @new returns null, the else branch stores a null handler and construction
                // still completes with m_native null.
                memory = (global::OcaNative.OcaManagerProxy.EventHandler*)global::OcaNative.Module1.@new(92u);
                bool initialized = false;
                global::OcaNative.OcaManagerProxy.EventHandler* handler;
                try
                {
                    if (memory != null)
                    {
                        // role is converted with op_Implicit for the native call, while
                        // objectNumber goes as uint and lockable as byte.
                        handler = global::OcaNative.Module1.OcaManagerEventHandler_Construct(memory, (uint)objectNumber, (byte)lockable, role.op_Implicit());
                        initialized = true;
                    }
                    else
                    {
                        handler = default(global::OcaNative.OcaManagerProxy.EventHandler*);
                        initialized = true;
                    }
                }
                finally
                {
                    // initialized is false only when OcaManagerEventHandler_Construct throws. The block is then deleted so it
                    // does not leak.
                    if (!(initialized))
                        global::OcaNative.Module1.delete(memory);
                }
                m_native = handler;
                // Keeps role reachable until after the native constructor has used the value
                // converted from it.
                GC.KeepAlive(role);
                constructed = true;
            }
            finally
            {
                // constructed is still false if the null check or the native construction threw,
                // so the base is disposed before the exception propagates.
                if (!(constructed))
                    base.Dispose(true);
            }
        }

        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }

        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Follows the same two paths as the other handlers: Destroy with the flag when disposing,
        /// and a direct ReleaseNative on finalization. The finally always reaches the base Dispose.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Destroy();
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
