/*
 * Declares an opaque 16-byte native C++ callback type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
public struct OmneoConnectionHelperNativeConnectionCallback
{
	// Fields
	private long data;
}
}
