/*
 * Represents one remote object, identified by a session ID and an object number, and gives
 * subclasses a base for talking to it. Every command helper hands the stored session and object
 * number to the shared OcpCommandHandlerController instance. The Begin/End pairs hand back a
 * handle that is later passed in again to collect the result. When event registration is
 * requested, construction allocates a native event handler and subscribes the property-changed
 * event. Disposal undoes this.
 */
using System;
using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.CAP.OCP.Proxies
{
    public partial class OcpRootProxy : IDisposable
    {
        /// <summary>
        /// Carries the session and emitting object number of an event, wrapped from the raw native
        /// integers; only code in this assembly can construct it.
        /// </summary>
        public class EventArgs : System.EventArgs
        {
            private SessionID m_sessionID;
            private OcpONo m_emitterONo;
        
            public Ixdalin.CAP.OCP.Data.SessionID SessionID { get { return m_sessionID; } }
            public Ixdalin.CAP.OCP.Data.OcpONo EmitterONo { get { return m_emitterONo; } }
            
            internal EventArgs(ushort sessionID, uint emitterONo)
            {
                m_sessionID = (SessionID)sessionID;
                m_emitterONo = (OcpONo)emitterONo;
            }
        }
        
        /// <summary>
        /// A new OcpEventID is built on every get, pairing this class's ClassID with event index 1.
        /// </summary>
        public static OcpEventID PROPERTY_CHANGED_EVENT_ID { get {return new OcpEventID(ClassID, 1); } }
        
        private SessionID m_sessionID;
        private OcpONo m_targetONo;
        private bool m_registerEvents;
        
        /// <summary>
        /// Stays null unless registration was requested and the native allocation returned a
        /// non-null block.
        /// </summary>
        unsafe private global::OcaNative.ProxyEventHandler* m_eventHandler;

        unsafe protected
        OcpRootProxy(SessionID sessionID, OcpONo targetONo, bool registerEvents,
                        bool createNativeEventHandler)
        {
            m_sessionID = sessionID;
            m_targetONo = targetONo;
            m_registerEvents = registerEvents;
            // Given a defined null value before InitializeEvents, which leaves it untouched when
            // registration is off.
            m_eventHandler = (global::OcaNative.ProxyEventHandler*)0;
              
            // Must come after the field assignments, because InitializeEvents reads
            // m_registerEvents and m_sessionID.
            InitializeEvents(createNativeEventHandler);
        }
        
        unsafe public
        OcpRootProxy(SessionID sessionID, OcpONo targetONo, bool registerEvents)
        {
            m_sessionID = sessionID;
            m_targetONo = targetONo;
            m_registerEvents = registerEvents;
            m_eventHandler = (global::OcaNative.ProxyEventHandler*)0;
              
            InitializeEvents(true);
        }

        /// <summary>
        /// Runs only on the disposing path: it unsubscribes the property-changed event and then
        /// uninitializes events, whereas the non-disposing path skips the unsubscribe.
        /// </summary>
        private void
        DisposePrivate()
        {
            UnsubscribeEvent(OcpRootProxy.PROPERTY_CHANGED_EVENT_ID);
            UninitializeEvents();
        }
        
        #region Public Properties

        public SessionID SessionID {
            get {return m_sessionID;}
        }
        public OcpONo TargetONo {
            get {return m_targetONo;}
        }
        
        #endregion
        
        #region Public Methods
        
        public OcpStatus Lock()
        {
            return LockNative(m_sessionID, m_targetONo);
        }

        public OcpStatus EndLock(uint handle)
        {
            return EndLockNative(handle);
        }
        
        public OcpStatus Unlock()
        {
            return UnlockNative(m_sessionID, m_targetONo);
        }

        public OcpStatus EndUnlock(uint handle)
        {
            return EndUnlockNative(handle);
        }
        #endregion
        
        /// <summary>
        /// Supplies this proxy's session and target, so a subclass passes only the method ID and
        /// the encoded parameter bytes.
        /// </summary>
        protected bool
        SendCommand(OcpMethodID methodID, byte[] inputParams)
        {
            return OcpCommandHandlerController.Instance.SendCommand(m_sessionID,
                                                                    m_targetONo,
                                                                    methodID,
                                                                    inputParams);
        }
        
        protected OcpStatus
        SendCommandWithResponse(OcpMethodID methodID, byte[] inputParams, 
                                   out byte[] outputParams)
        {
            return OcpCommandHandlerController.Instance.SendCommandWithResponse(m_sessionID,
                                                                                m_targetONo,
                                                                                methodID,
                                                                                inputParams,
                                                                                out outputParams);
        }
        
        /// <summary>
        /// The handle returned here is what EndSendCommandWithResponse later takes to fetch the
        /// output bytes; context is forwarded unchanged.
        /// </summary>
        unsafe protected bool
        BeginSendCommandWithResponse(OcpMethodID methodID, byte[] inputParams,
                                        System.IntPtr context, out uint handle)
        {
            return OcpCommandHandlerController.Instance.BeginSendCommandWithResponse(m_sessionID,
                                                                                     m_targetONo,
                                                                                     methodID,
                                                                                     inputParams,
                                                                                     context,
                                                                                     out handle);
        }
        
        protected OcpStatus
        EndSendCommandWithResponse(uint handle, out byte[] outputParams)
        {
            return OcpCommandHandlerController.Instance.EndSendCommandWithResponse(handle,
                                                                                   out outputParams);
        }
        
        unsafe private void
        InitializeEvents(bool createNativeEventHandler)
        {
            // With registration off, nothing is allocated and nothing is subscribed.
            if (m_registerEvents)
            {    
                // Raw native allocation of a block that ProxyEventHandler.Create then sets up.
                global::OcaNative.ProxyEventHandler* eventHandler = (global::OcaNative.ProxyEventHandler*)global::OcaNative.Operators.@new(80);
                try
                {
                    // A null allocation leaves m_eventHandler null, but the subscription below
                    // still runs. If Create throws, the raw block is deleted and the exception
                    // rethrown, so the allocation is not kept.
                    m_eventHandler = (eventHandler!=null) ? ProxyEventHandler.Create(eventHandler, m_sessionID) : (global::OcaNative.ProxyEventHandler*)0; 
                }
                catch (Exception)
                {
                    global::OcaNative.Operators.delete(eventHandler);
                    throw;
                }
                    
                // Runs only after m_eventHandler has been assigned.
                SubscribeEvent(OcpRootProxy.PROPERTY_CHANGED_EVENT_ID);
            }
        }
        
        protected virtual void
        Dispose(bool isDisposing)
        {
            // True means full teardown including the unsubscribe; false only uninitializes events.
            if (isDisposing)
            {
                DisposePrivate();
            }
            else
            {
                UninitializeEvents();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            // Called after cleanup, so the runtime will not finalize an object that has already
            // been disposed.
            System.GC.SuppressFinalize(this);    
        }

    }
}
