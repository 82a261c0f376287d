using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder with a fixed size of 272 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 272)]
[NativeCppClass]
internal struct OmneoPtpV2TimeSource
{
	// Fields
	private long data;
}
