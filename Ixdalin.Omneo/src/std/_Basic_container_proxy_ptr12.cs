/*
 * Declares an internal, opaque 8-byte native C++ type whose long field fills it exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _Basic_container_proxy_ptr12
	{
		// Fields
		private long data;
	}
}
