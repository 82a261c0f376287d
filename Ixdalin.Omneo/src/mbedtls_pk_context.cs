/*
 * Declares an opaque 16-byte native C++ context type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
public struct mbedtls_pk_context
{
	// Fields
	private long data;
}
}
