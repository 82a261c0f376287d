/*
 * Declares an opaque 16-byte native C++ time type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _timespec64
{
	// Fields
	private long data;
}
}
