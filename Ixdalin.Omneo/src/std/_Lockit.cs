/*
 * Declares an internal, opaque 4-byte native C++ type whose int field fills it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Lockit
	{
		// Fields
		private int data;
	}
}
