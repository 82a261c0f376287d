using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque 48-byte native string holder; its contents are not reachable from managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct OcaSDPString
{
	// Fields
	private long data;
}
