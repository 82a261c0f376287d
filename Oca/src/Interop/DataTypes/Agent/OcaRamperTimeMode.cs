namespace Oca.Occ.DataTypes.Agent
{
	/// <summary>Types of values for ramp times</summary>
	public enum OcaRamperTimeMode : byte
	{
		#region None 
		/// <summary>No time mode is active</summary>
		None = 0,
		#endregion
		#region Absolute 
		/// <summary>Ramp time is interpreted as an absolute value</summary>
		Absolute = 1,
		#endregion
		#region Relative 
		/// <summary>Ramp time is interpreted as relative to the length of the change in Value</summary>
		Relative = 2,
		#endregion
	}
}
