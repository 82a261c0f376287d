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
/// Opaque 136-byte native event handler, matching the other native event handler sizes.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct OmneoPtpV2TimeSourceNativeEventHandler
{
	// Fields
	private long data;
}
