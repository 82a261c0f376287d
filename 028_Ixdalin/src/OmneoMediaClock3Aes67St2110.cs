using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder, the same 192-byte size as the base media clock.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
internal struct OmneoMediaClock3Aes67St2110
{
	// Fields
	private long data;
}
