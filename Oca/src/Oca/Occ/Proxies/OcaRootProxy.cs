/*
 * Holds ResponseReceivedEventArgs and the root proxy, which addresses a remote object by session
 * ID and target object number. Lock, Unlock and their End counterparts pass those numbers or a
 * handle to native exports and narrow the returned status to a byte. CommandCallback packs a
 * response handle and context pointer into event args and raises ResponseReceived to the attached
 * handlers. Adding and removing handlers is synchronized on the instance, and disposal releases
 * once through m_bDisposed.
 */
using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    
    public class ResponseReceivedEventArgs : System.EventArgs
    {
        private Oca.Occ.DataTypes.OcaUint32 m_handle;
        /// <summary>
        /// Context pointer from the native callback, passed through unchanged and never
        /// dereferenced here.
        /// </summary>
        private nint m_context;
        public Oca.Occ.DataTypes.OcaUint32 Handle
        {
            get
            {
                return this.m_handle;
            }
        }
        public nint Context
        {
            get
            {
                return this.m_context;
            }
        }
    
        /// <summary>
        /// Internal, so outside code cannot create these args; CommandCallback builds them.
        /// </summary>
        internal ResponseReceivedEventArgs(Oca.Occ.DataTypes.OcaUint32 handle, nint context) : base()
        {
            this.m_handle = handle;
            this.m_context = context;
            return;
        }
    }
    
    public partial class OcaRootProxy : System.IDisposable
    {
        /// <summary>
        /// Add and remove replace this field with a newly combined delegate, so a raiser that
        /// copies the field first invokes a stable list.
        /// </summary>
        private System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs> m_responseReceived;
        private bool m_bDisposed;
        private Oca.Occ.DataTypes.Framework.OcaSessionID m_sessionID;
        private Oca.Occ.DataTypes.Framework.OcaONo m_targetONo;
        /// <summary>
        /// Native async delegate, which derived classes see through AsyncDelegate as its interface
        /// type.
        /// </summary>
        private unsafe global::OcaNative.OcaRootProxyAsyncDelegate* m_asyncDelegate;
    
        ~OcaRootProxy()
        {
            Dispose(false);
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
       
        public event System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs> ResponseReceived
        {
            // Synchronized locks the instance, so concurrent add and remove calls cannot overwrite
            // each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_responseReceived = (System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs>)System.Delegate.Combine(this.m_responseReceived, value);
                return;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_responseReceived = (System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs>)System.Delegate.Remove(this.m_responseReceived, value);
                return;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        protected void raise_ResponseReceived(object sender, Oca.Occ.Proxies.ResponseReceivedEventArgs e)
        {
            // Copying the field first means a remove after the null check cannot turn the invoke
            // into a call on null.
            System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs> handler = this.m_responseReceived;
            if (null != handler)
            {
                handler.Invoke(sender, e);
            }
            return;
        }
        public Oca.Occ.DataTypes.Framework.OcaSessionID SessionID
        {
            get
            {
                return this.m_sessionID;
            }
        }
        public Oca.Occ.DataTypes.Framework.OcaONo TargetONo
        {
            get
            {
                return this.m_targetONo;
            }
        }
       
        public Oca.Occ.DataTypes.Framework.OcaStatus Lock()
        {
            // The session ID is narrowed to ushort and the object number to uint for the native
            // export.
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.m_targetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)global::OcaNative.Module1.OcaRootProxy_Lock((ushort)this.m_sessionID, (uint)targetONo);
        }
 
        public Oca.Occ.DataTypes.Framework.OcaStatus EndLock(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Takes the handle of an earlier request instead of the target object number.
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)global::OcaNative.Module1.OcaRootProxy_EndLock((ushort)this.m_sessionID, (uint)handle);
        }
    
        public Oca.Occ.DataTypes.Framework.OcaStatus Unlock()
        {
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.m_targetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)global::OcaNative.Module1.OcaRootProxy_Unlock((ushort)this.m_sessionID, (uint)targetONo);
        }

        public Oca.Occ.DataTypes.Framework.OcaStatus EndUnlock(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)global::OcaNative.Module1.OcaRootProxy_EndUnlock((ushort)this.m_sessionID, (uint)handle);
        }
        protected unsafe global::OcaNative.IAsyncDelegate* AsyncDelegate
        {
            get
            {
                return (global::OcaNative.IAsyncDelegate*)this.m_asyncDelegate;
            }
        }
    
        internal unsafe void CommandCallback(uint handle, void* context)
        {
            Oca.Occ.DataTypes.OcaUint32 responseHandle = (Oca.Occ.DataTypes.OcaUint32)handle;
            System.EventHandler<Oca.Occ.Proxies.ResponseReceivedEventArgs> handler;
            Oca.Occ.Proxies.ResponseReceivedEventArgs args;
            // The void* context is wrapped as an IntPtr without being read.
            nint responseContext = (System.IntPtr)context;
            args = new Oca.Occ.Proxies.ResponseReceivedEventArgs(responseHandle, responseContext);
            // Same copy-then-invoke as raise_ResponseReceived, with this proxy as sender; handlers
            // run synchronously on whatever thread calls CommandCallback.
            handler = this.m_responseReceived;
            if (null != handler)
            {
                handler.Invoke(this, args);
            }
            return;
        }
    
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
            // Dispose(true) releases at most once through m_bDisposed. Dispose(false) comes from
            // the finalizer and releases directly; Dispose() prevents that call by suppressing
            // finalization.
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
            // Suppressing finalization after the managed release keeps the finalizer from
            // releasing again.
            System.GC.SuppressFinalize(this);
            return;
        }
    }
}
