/*
 * Declares an opaque, non-CLS-compliant 24-byte native C++ type with no readable fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24), CLSCompliant(false)]
public struct St2110HostInterface
{
	// Fields
	private long data;
}
}
