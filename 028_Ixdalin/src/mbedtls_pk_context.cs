using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Platform;

/// <summary>
/// Opaque native placeholder whose only contract here is its 16-byte size.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct mbedtls_pk_context
{
	// Fields
	private long data;
}
