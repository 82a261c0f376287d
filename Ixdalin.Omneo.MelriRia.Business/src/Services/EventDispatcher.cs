/*
 * Keeps one process-wide dispatcher that hands callbacks and their arguments to a
 * ManagedThreadPool it owns. After Dispose releases that pool, later dispatches are silently
 * dropped.
 */
using System;

using  Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
    public class EventDispatcher : IDisposable
    {
        /// <summary>
        /// Created eagerly, and the constructor is private, so this is the only instance.
        /// </summary>
        private static EventDispatcher s_instance = new EventDispatcher();

        private ManagedThreadPool m_threadPool;

        private EventDispatcher()
        {
            m_threadPool = new ManagedThreadPool(1);
        }

        public static EventDispatcher Instance
        {
            get
            {
                return s_instance;
            }
        }

        public void DispatchEvent(ManagedThreadPool.MethodToInvoke m, params object[] parms)
        {
            // Null only after Dispose, so calls made then are ignored instead of throwing.
            if (m_threadPool != null)
            {
                m_threadPool.Execute(m, parms);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up managed resources here.
                if (m_threadPool != null)
                {
                    // The pool is terminated before it is disposed, then nulled so a repeated
                    // Dispose does nothing.
                    m_threadPool.Terminate();
                    m_threadPool.Dispose();
                    m_threadPool = null;
                }
            }
        }

        #endregion
    }
}
