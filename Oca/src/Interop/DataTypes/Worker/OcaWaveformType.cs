namespace Oca.Occ.DataTypes.Worker
{
	/// <summary>Types of values for waveform worker</summary>
	public enum OcaWaveformType : byte
	{
		#region None 
		/// <summary>Waveform type is not identified</summary>
		None = 0,
		#endregion
		#region DC 
		/// <summary>The waveform is a flat (DC) signal</summary>
		DC = 1,
		#endregion
		#region Sine 
		/// <summary>The waveform is a sine wave at a specified frequency</summary>
		Sine = 2,
		#endregion
		#region Square 
		/// <summary>The waveform is a square wave at a specified frequency</summary>
		Square = 3,
		#endregion
		#region Impulse 
		/// <summary>The waveform is a single-sample impulse</summary>
		Impulse = 4,
		#endregion
		#region PinkNoise 
		/// <summary>The waveform is 1/f noise</summary>
		PinkNoise = 5,
		#endregion
		#region WhiteNoise
		/// <summary>The waveform is white noise</summary>
		WhiteNoise = 6,
		#endregion
	}
}
