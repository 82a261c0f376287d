namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Types of values for the type of connection end point</summary>
	public enum OcaNetworkMediaSourceOrSink : byte
	{
		/// <summary>No connector is established</summary>
		None = 0,
		/// <summary>The connector is configured as a transmitter</summary>
		Source = 1,
		/// <summary>The connector is configured as a receiver</summary>
		Sink = 2,
	}
}
