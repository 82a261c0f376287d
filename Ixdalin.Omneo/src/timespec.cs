/*
 * Declares an opaque 16-byte native C++ time type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
public struct timespec
{
	// Fields
	private long data;
}
}
