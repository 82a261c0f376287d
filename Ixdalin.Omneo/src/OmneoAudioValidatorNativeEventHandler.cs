/*
 * Declares an opaque 136-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size=136), NativeCppClass]
public struct OmneoAudioValidatorNativeEventHandler
{
	// Fields
	private long data;
}
}
