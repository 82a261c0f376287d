/*
 * Declares an opaque 360-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 360)]
[NativeCppClass]
public struct OmneoMediaTransportNetworkSt2110
{
	// Fields
	private long data;
}
}
