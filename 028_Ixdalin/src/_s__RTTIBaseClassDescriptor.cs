using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Platform;

/// <summary>
/// The declared size is 36 bytes, which is not a multiple of its int field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36), NativeCppClass, UnsafeValueType]
internal struct _s__RTTIBaseClassDescriptor
{
	// Fields
	private int data;
}
