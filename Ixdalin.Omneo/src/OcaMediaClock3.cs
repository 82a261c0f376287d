/*
 * Declares an opaque 192-byte native C++ type whose single private field exposes no contents.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
public struct OcaMediaClock3
{
	// Fields
	private long data;
}
}
