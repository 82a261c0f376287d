/*
 * Declares an opaque, non-CLS-compliant 32-byte native C++ type with no readable fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 32)]
public struct OcaMediaTransportNetworkProxyPortList
{
	// Fields
	private long data;
}
}
