using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder; only its 168-byte size is visible here.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 168)]
internal struct OmneoAudioValidator
{
	// Fields
	private long data;
}
