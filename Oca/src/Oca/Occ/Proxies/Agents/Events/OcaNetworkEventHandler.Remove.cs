namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaNetworkEventHandler
	{
		/// <summary>
		/// Drops every subscriber, so none is called once the handler is disposed.
		/// </summary>
		private void RemoveAllEventHandlers()
		{
			IDAdvertisedChanged = null;
			SystemInterfacesChanged = null;
			MediaPortsChanged = null;
			StatisticsChanged = null;
		}
	}
}
