/*
 * Declares an opaque 64-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
public struct OcaPropertyDescriptor
{
	// Fields
	private long data;
}
}
