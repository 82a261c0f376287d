using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder; the managed side only relies on its 192-byte size, never on its
/// fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
internal struct OcaMediaClock3
{
	// Fields
	private long data;
}
