/*
 * Declares an opaque 36-byte native C++ type backed by a single private int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 36), NativeCppClass, UnsafeValueType]
public struct _s__RTTIBaseClassDescriptor
{
	// Fields
	private int data;
}
}
