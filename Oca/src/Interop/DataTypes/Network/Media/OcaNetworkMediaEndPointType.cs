namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Types of values for network media endpoint type</summary>
	public enum OcaNetworkMediaEndPointType : byte
	{
		#region None 
		/// <summary>No endpoint type is identified.</summary>
		None = 0,
		#endregion
		#region ConnectionOriented 
		/// <summary>The connection between connector end points is negotiated by protocol.</summary>
		ConnectionOriented = 1,
		#endregion
		#region Connectionless 
		/// <summary>The connection between connector end points is not negotiated by protocol.</summary>
		Connectionless = 2,
		#endregion
	}
}
