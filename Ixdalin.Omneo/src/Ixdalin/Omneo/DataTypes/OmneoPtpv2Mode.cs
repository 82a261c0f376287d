/*
 * Names the PTPv2 operating modes as one-byte values, with zero meaning none.
 */
namespace Ixdalin.Omneo.DataTypes
{
	/// <summary>The OmneoPtpv2Mode enumeration.</summary>
	public enum OmneoPtpv2Mode : byte
	{
		None = 0,
		Aes67 = 1,
		St2110 = 2,
	}
}
