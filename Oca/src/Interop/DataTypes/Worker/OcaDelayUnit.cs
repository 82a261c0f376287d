namespace Oca.Occ.DataTypes.Worker
{
	/// <summary>Lists the types of values for delay workers</summary>
	public enum OcaDelayUnit : byte
	{
		#region None 
		/// <summary>The delay worker unit is not identified</summary>
		None = 0,
		#endregion
		#region Time 
		/// <summary>Delay worker is set to milliseconds</summary>
		Time = 1,
		#endregion
		#region Distance 
		/// <summary>The delay worker is set to meters (32 bit float)</summary>
		Distance = 2,
		#endregion
		#region Samples 
		/// <summary>The delay worker is set to samples at the current sampling rate (32 bit unsigned integer)</summary>
		Samples = 3,
		#endregion
	}
}
