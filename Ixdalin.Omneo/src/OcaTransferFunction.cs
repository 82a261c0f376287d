/*
 * Declares an opaque 104-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=104)]
public struct OcaTransferFunction
{
	// Fields
	private long data;
}
}
