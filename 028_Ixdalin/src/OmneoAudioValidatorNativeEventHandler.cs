using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Platform;

/// <summary>
/// Opaque 136-byte native event handler whose layout is never read here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=136), NativeCppClass]
internal struct OmneoAudioValidatorNativeEventHandler
{
	// Fields
	private long data;
}
