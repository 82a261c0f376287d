/*
 * Declares an opaque 48-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
public struct OcaSDPString
{
	// Fields
	private long data;
}
}
