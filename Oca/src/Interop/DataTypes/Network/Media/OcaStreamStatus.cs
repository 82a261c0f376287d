namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Lists the possible states of a network connection</summary>
	public enum OcaStreamStatus : byte
	{
		/// <summary>Not connected</summary>
		NotConnected = 0,
		/// <summary>The stream is operating</summary>
		Connected = 1,
		/// <summary>The stream is paused</summary>
		Paused = 2,
	}
}
