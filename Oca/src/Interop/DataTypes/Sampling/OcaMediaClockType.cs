namespace Oca.Occ.DataTypes.Sampling
{
	/// <summary>Types of values for media clock types</summary>
	public enum OcaMediaClockType : byte
	{
		#region None 
		/// <summary>No clock type is identified</summary>
		None = 0,
		#endregion
		#region Internal 
		/// <summary>The clock is derived from a clock inside the MAD node.</summary>
		Internal = 1,
		#endregion
		#region Network 
		/// <summary>The clock is derived from a Network source</summary>
		Network = 2,
		#endregion
		#region External
		/// <summary>The clock is derived from an External source</summary>
		External = 3,
		#endregion
	}
}
