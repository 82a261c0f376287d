/*
 * Declares an opaque 168-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 168)]
public struct OmneoAudioValidator
{
	// Fields
	private long data;
}
}
