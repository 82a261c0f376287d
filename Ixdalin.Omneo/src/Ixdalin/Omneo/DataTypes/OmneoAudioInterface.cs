/*
 * Names the audio interface kinds as one-byte values, with zero meaning none.
 */
namespace Ixdalin.Omneo.DataTypes
{
	/// <summary>The OmneoAudioInterface enumeration.</summary>
	public enum OmneoAudioInterface : byte
	{
		None = 0,
		Dante = 1,
		I2S = 2,
	}
}
