namespace Oca.Occ.DataTypes.Network
{
	/// <summary>Lists the types of values for worker connection state</summary>
	public enum OcaNetworkConnectionStatus : byte
	{
		#region NotConnected 
		/// <summary>The worker is not currently connected to any network source(s)</summary>
		NotConnected = 0,
		#endregion
		#region Connected 
		/// <summary>The worker is connected</summary>
		Connected = 1,
		#endregion
	}
}
