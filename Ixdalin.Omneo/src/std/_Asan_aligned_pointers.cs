/*
 * Declares an internal, opaque 16-byte native C++ type with no readable fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass]
	internal struct _Asan_aligned_pointers
	{
		// Fields
		private long data;
	}
}
