/*
 * Declares an opaque 24-byte native C++ pair type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
public struct OcaWrappedPair_OcaUint16_OmneoNetworkDanteFlow
{
	// Fields
	private long data;
}
}
