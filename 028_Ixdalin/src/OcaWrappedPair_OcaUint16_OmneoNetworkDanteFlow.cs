using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Platform;

/// <summary>
/// Opaque 24-byte native pair; the managed side only needs its size to stay in step.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
internal struct OcaWrappedPair_OcaUint16_OmneoNetworkDanteFlow
{
	// Fields
	private long data;
}
