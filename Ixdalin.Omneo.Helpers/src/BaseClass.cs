using System;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// Base for classes that hold resources: implements the dispose pattern once, so a derived
    /// class only overrides Dispose(bool) and checks Disposed.
    /// </summary>
    public abstract class BaseClass : IDisposable
    {
        /// <summary>
        /// True once Dispose(bool) has run.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Finalizer: releases only the unmanaged resources.
        /// </summary>
        ~BaseClass()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Gets a value indicating whether the object has been disposed.
        /// </summary>
        protected bool Disposed
        {
            get { return m_disposed; }
        }

        /// <summary>
        /// Releases all resources of the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources; derived classes override this and call the base last.
        /// </summary>
        /// <param name="disposing">True when called from Dispose, false from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            m_disposed = true;
        }
    }
}
