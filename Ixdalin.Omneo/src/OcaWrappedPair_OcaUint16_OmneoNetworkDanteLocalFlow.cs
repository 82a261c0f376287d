/*
 * Declares an opaque 24-byte native C++ pair type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
public struct OcaWrappedPair_OcaUint16_OmneoNetworkDanteLocalFlow
{
	// Fields
	private long data;
}
}
