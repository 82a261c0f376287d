using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Platform;

/// <summary>
/// Opaque 16-byte native callback whose only contract here is its size.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct OmneoConnectionHelperNativeConnectionCallback
{
	// Fields
	private long data;
}
