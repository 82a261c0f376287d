/*
 * Ties a managed control-network event handler to its native handler pointer and releases it
 * during disposal, running Destructor2 behind a flag on the disposing path.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Networks.Events
{
    public partial class OcaControlNetworkEventHandler : Oca.Occ.Proxies.Networks.Events.OcaApplicationNetworkEventHandler
    {
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaControlNetworkProxy.EventHandler* m_native;
        
		/// <summary>
		/// Guards Destructor2 with m_bDisposed so a repeated Dispose(true) runs it at most once; if
		/// Destructor2 throws, the flag is never set and a later call tries again.
		/// </summary>
		private void Destructor1()
		{
			if (!m_bDisposed)
			{
				Destructor2();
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
		
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
		    if (disposing)
		    {
		        try
		        {
		            Destructor1();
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
		            Destructor2();
		        }
		        finally
		        {
		            base.Dispose(false);
		        }
		    }
		}
    }
}
#pragma warning restore 108
#pragma warning restore 114
