namespace Oca.Occ.DataTypes.Network.Media
{
	/// <summary>Lists the values for sample encoding on a Media Network</summary>
	public enum OcaEncoding : byte
	{
		#region None 
		/// <summary>Encoding not identified</summary>
		None = 0,
		#endregion
		#region Pcm16 
		/// <summary>A 16-bit integer</summary>
		Pcm16 = 1,
		#endregion
		#region Pcm24 
		/// <summary>A 24 bit integer value embedded in a 32 bit non-compressed float (sign bit is set accordingly)</summary>
		Pcm24 = 2,
		#endregion
		#region Pcm32 
		/// <summary>A 32 bit non-compressed float</summary>
		Pcm32 = 3,
		#endregion

		#region ExtensionPoint 
		/// <summary>Lowest value for user defined encodings</summary>
		ExtensionPoint = 0x41,
		#endregion

		// The encoding names MelriRia uses; Byte and AES67 have no AES70 value of their own.
		L16 = Pcm16, L24 = Pcm24, L32 = Pcm32, Byte = 4, AES67 = 5
	}
}
