/*
 * Declares an opaque 16-byte native C++ type that also scopes a nested 8-byte callback type, and
 * neither exposes readable fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
public struct OmneoConnectionHelper
{
	// Fields
	private long data;

	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8), CLSCompliant(false)]
	public struct IConnectionCallback
	{
		// Fields
		private long data;
	}
}
}
