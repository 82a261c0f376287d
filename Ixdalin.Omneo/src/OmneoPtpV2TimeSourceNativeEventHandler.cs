/*
 * Declares an opaque 136-byte native C++ event-handler type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 136)]
public struct OmneoPtpV2TimeSourceNativeEventHandler
{
	// Fields
	private long data;
}
}
