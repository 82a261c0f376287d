using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque 24-byte native pair, the same size as the flow pair above.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
internal struct OcaWrappedPair_OcaUint16_OmneoNetworkDanteLocalFlow
{
	// Fields
	private long data;
}
