using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Metadata;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder whose only contract is its 64-byte size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct OcaPropertyDescriptor
{
	// Fields
	private long data;
}
