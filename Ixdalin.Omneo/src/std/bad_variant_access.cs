/*
 * Declares an internal, opaque 24-byte native C++ exception type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
	internal struct bad_variant_access
	{
		// Fields
		private long data;
	}
}
