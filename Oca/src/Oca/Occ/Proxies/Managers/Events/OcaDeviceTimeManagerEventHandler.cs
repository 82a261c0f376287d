using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// Class that intercepts events raised by the native OcaDeviceTimeManagerProxy
	/// </summary>
	public partial class OcaDeviceTimeManagerEventHandler : OcaManagerEventHandler
	{
        /// <summary>
        /// Indicates if dependencies have been already released
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Native implementation 
        /// </summary>
        private unsafe global::OcaNative.OcaDeviceTimeManagerProxy.EventHandler* m_native;

		/// <summary>
		/// Dependencies destruction
		/// </summary>
        private void _Destruct_()
        {
            // if first Dispose
            if( ! m_bDisposed )
            {
                // release native object
                _Finalize_();
            }

            // prevent dependencies to be released twice
            m_bDisposed = true;
        }

		/// <summary>
		/// The native event handler
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				// The handler pointer is exposed as OcaRoot* so the base class can reach it
				// through this override.
				return (global::OcaNative.OcaRoot*) m_native;
			}
		}

		/// <summary>
		/// Standart Dispose.
		/// </summary>
		/// <param name="disposed">true when called from Dispose, false when called from the finalizer</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposed )
        {
            // On the Dispose path _Destruct_ checks m_bDisposed, so _Finalize_ runs at most once.
            // base.Dispose runs in finally even if the release throws.
            if( disposed )
            {
                try
                {
                    // release dependent objects
                    _Destruct_();
                }
                finally
                {
                    // destructor chaining
                    base.Dispose( true );
                }
            }
            else
            {
                // The finalizer path calls _Finalize_ directly, and the base class is still
                // chained in finally.
                try
                {
                    // release native object
                    _Finalize_();
                }
                finally
                {
                    // destructor chaining
                    base.Dispose( false );
                }
            }
        }
	}
}
