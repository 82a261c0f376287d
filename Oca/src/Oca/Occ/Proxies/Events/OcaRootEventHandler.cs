/*
 * Event handler that allocates and constructs its native counterpart in the constructor and frees
 * it through the dispose pattern. The constructor allocates raw native memory and runs the native
 * constructor on it, deleting that memory only if construction throws. Native exposes the result
 * to base-class code. Dispose() releases once and suppresses finalization, while the finalizer
 * releases through Dispose(false).
 */
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Events
{
    using System;

    public partial class OcaRootEventHandler : Oca.Occ.ControlClasses.Agents.OcaEventHandler, IDisposable
    {
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaRootProxy.EventHandler* m_native;
    
        public unsafe OcaRootEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role) : base()
        {
            this.m_bDisposed = false;
            this.m_native = null;
            // Role is checked before any native allocation, so a null role leaves nothing to free.
            if (null == (object)role)
            {
                throw new System.ArgumentNullException("role");
            }
            // The native constructor below runs in place on this 92-byte block, so the block must
            // be large enough for the handler.
            global::OcaNative.OcaRootProxy.EventHandler* memory = (global::OcaNative.OcaRootProxy.EventHandler*)global::OcaNative.Module1.@new(92u);
            bool constructed = false;
            global::OcaNative.OcaRootProxy.EventHandler* handler;
            try
            {
                // If allocation returned null, handler stays null without an exception, and
                // m_native ends up null.
                if (memory != null)
                {
                    handler = global::OcaNative.Module1.OcaRootEventHandler_Construct(memory, (uint)objectNumber, (bool)lockable, role.op_Implicit());
                }
                else
                {
                    handler = null;
                }
                constructed = true;
            }
            finally
            {
                // constructed stays false only when Construct throws; the finally then frees the
                // raw block, and the exception keeps propagating.
                if (!constructed)
                {
                    global::OcaNative.Module1.delete(memory);
                }
            }
            this.m_native = handler;
            // Keeps role alive until the native constructor has finished using its pointer.
            System.GC.KeepAlive(role);
        }
       
        ~OcaRootEventHandler()
        {
            this.Dispose(false);
            return;
        }
    
        private void DisposeOnce()
        {
            if (!(this.m_bDisposed))
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
            return;
        }
    
        public static unsafe Oca.Occ.DataTypes.Framework.OcaEventID PropertyChangedEventID
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaEventID)global::OcaNative.Module1.OcaRoot_GetPropertyChangedEventID();
            }
        }
    
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)this.m_native;
            }
        }
    
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeOnce();
            }
            else
            {
                this.ReleaseNative();
            }
            return;
        }
    
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            return;
        }
    }
}
