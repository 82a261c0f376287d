using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder with a fixed size of 104 bytes.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=104)]
internal struct OcaTransferFunction
{
	// Fields
	private long data;
}
