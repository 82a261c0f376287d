/*
 * Binds a managed summing-point event handler to its native handler pointer and releases it on
 * disposal, with a flag keeping the Dispose(true) path from running Destructor2 twice.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaSummingPointEventHandler : Oca.Occ.Proxies.Workers.Actuators.Events.OcaActuatorEventHandler
    {
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaSummingPointProxy.EventHandler* m_native;
        
		private void Destructor1()
		{
			if (!m_bDisposed)
			{
				Destructor2();
			}
			m_bDisposed = true;
		}
		
		/// <summary>
		/// Hands the base class the native handler as OcaRoot* by reinterpreting m_native's
		/// pointer.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		
		/// <summary>
		/// The disposing-false branch calls Destructor2 without consulting m_bDisposed. Each
		/// finally ensures base.Dispose still runs if teardown throws.
		/// </summary>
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
