namespace Oca.Occ.DataTypes.Network.Control
{
	/// <summary>Lists the values for the control Protocol employed by a Network</summary>
	public enum OcaNetworkControlProtocol : byte
	{
		#region None 
		/// <summary>Protocol not identified</summary>
		None = 0,
		#endregion
		#region Ocp01 
		/// <summary>Open Control Protocol 01</summary>
		Ocp01 = 1,
		#endregion
		#region Ocp02 
		/// <summary>Open Control Protocol 02.  This is not an official OCA protocol.</summary>
		Ocp02 = 2,
		#endregion
		#region Ocp03
		/// <summary>Open Control Protocol 03.  This is not an official OCA protocol</summary>
		Ocp03 = 3,
		#endregion
	}
}
