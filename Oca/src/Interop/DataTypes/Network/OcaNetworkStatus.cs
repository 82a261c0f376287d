namespace Oca.Occ.DataTypes.Network
{
	/// <summary>Lists the types of values for network states</summary>
	public enum OcaNetworkStatus : byte
	{
		#region Unknown 
		/// <summary>State of the network is unknown</summary>
		Unknown = 0,
		#endregion
		#region Ready 
		/// <summary>The network is operating normally</summary>
		Ready = 1,
		#endregion
		#region StartingUp 
		/// <summary>The network is in the process of coming online</summary>
		StartingUp = 2,
		#endregion
		#region Stopped
		/// <summary>The network is not running</summary>
		Stopped = 3,
		#endregion
	}
}
