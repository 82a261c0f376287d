namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Lists the possible classifications of a network connection</summary>
	public enum OcaStreamType : byte
	{
		/// <summary>The stream type is unknown</summary>
		None = 0,
		/// <summary>The stream is unicast</summary>
		Unicast = 1,
		/// <summary>The stream is multicast</summary>
		Multicast = 2,
	}
}
