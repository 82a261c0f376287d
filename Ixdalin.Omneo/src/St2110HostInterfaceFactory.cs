/*
 * Declares an opaque 8-byte native C++ type whose single private long field fills its whole size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8), CLSCompliant(false)]
public struct St2110HostInterfaceFactory
{
	// Fields
	private long data;
}
}
