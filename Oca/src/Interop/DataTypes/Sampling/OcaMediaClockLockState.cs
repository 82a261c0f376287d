namespace Oca.Occ.DataTypes.Sampling
{
	/// <summary>Types of values for media clock lock states.</summary>
	public enum OcaMediaClockLockState : byte
	{
		#region Undefined 
		/// <summary>Identifies that the Lock has no defined value.</summary>		
		Undefined = 0,
		#endregion
		#region Locked 
		/// <summary>The Clock is locked to its assigned clock generator</summary>
		Locked = 1,
		#endregion
		#region Synchronizing 
		///<summary>The Clock is in the process of locking to or realigning with its clock generator.</summary>
		Synchronizing = 2,
		#endregion
		#region FreeRun 
		/// <summary>The Clock is freerunning on its local oscillator.</summary>
		FreeRun = 3,
		#endregion
		#region Stopped
		/// <summary>The clock is stopped and not applying a clock signal</summary> 
		Stopped = 4,
		#endregion
	}
}
