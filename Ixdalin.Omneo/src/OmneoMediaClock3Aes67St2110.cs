/*
 * Declares an opaque 192-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
public struct OmneoMediaClock3Aes67St2110
{
	// Fields
	private long data;
}
}
