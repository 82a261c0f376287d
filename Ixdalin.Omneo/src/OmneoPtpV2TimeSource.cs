/*
 * Declares an opaque 272-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 272)]
[NativeCppClass]
public struct OmneoPtpV2TimeSource
{
	// Fields
	private long data;
}
}
