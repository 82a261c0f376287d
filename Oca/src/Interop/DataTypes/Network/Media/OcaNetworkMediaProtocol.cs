namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Lists the values for Media Network protocol</summary>
	public enum OcaNetworkMediaProtocol : byte
	{
		#region None 
		/// <summary>Protocol not identified</summary>
		None = 0,
		#endregion
		#region AV3 
		/// <summary>The protocol is AV3 for OpenAVB</summary>
		Av3 = 1,
		#endregion
		#region AvbTp 
		/// <summary>The protocol is the 1722-2016 standard</summary>
		AvbTp = 2,
		#endregion
		#region Dante 
		/// <summary>The protocol is the DANTE protocol</summary>
		Dante = 3,
		#endregion
		#region Cobranet 
		/// <summary>The protocol is the Cobranet protocol</summary>
		Cobranet = 4,
		#endregion
		#region Aes67
		/// <summary>The protocol is the AES-67 protocol</summary>
		Aes67 = 5,
		#endregion
		#region Smpte 
		/// <summary>The protocol is the SMPTE 2022-6 standard</summary>
		Smpte = 6,
		#endregion
		#region Livewire 
		/// <summary>The protocol is the Livewire protocol</summary>
		Livewire = 7,
		#endregion
		#region OmneoBridge 
		/// <summary>The protocol is bridged through an Omneo Bridge device</summary>
		OmneoBridge = 8,
		#endregion
	}
}
