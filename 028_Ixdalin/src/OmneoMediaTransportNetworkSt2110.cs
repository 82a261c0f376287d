using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Occ.DataTypes.Network.Interfaces;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder whose only known contract is its 360-byte size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 360)]
[NativeCppClass]
internal struct OmneoMediaTransportNetworkSt2110
{
	// Fields
	private long data;
}
