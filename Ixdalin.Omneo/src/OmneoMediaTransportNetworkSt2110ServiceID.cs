/*
 * Declares an opaque 32-byte native C++ identifier type with no readable fields, marked
 * non-CLS-compliant.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 32)]
public struct OmneoMediaTransportNetworkSt2110ServiceID
{
	// Fields
	private long data;
}
}
