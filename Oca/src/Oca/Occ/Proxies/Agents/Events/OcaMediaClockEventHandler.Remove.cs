namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaMediaClockEventHandler
	{
		/// <summary>
		/// Drops every subscriber, so none is called once the handler is disposed.
		/// </summary>
		private void RemoveAllEventHandlers()
		{
			TypeChanged = null;
			DomainIDChanged = null;
			CurrentRateChanged = null;
			LockStateChanged = null;
		}
	}
}
