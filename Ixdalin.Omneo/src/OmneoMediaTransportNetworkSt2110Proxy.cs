/*
 * Declares a field-less native C++ type whose nested, non-CLS-compliant event handler reserves 128
 * opaque bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass]
public struct OmneoMediaTransportNetworkSt2110Proxy
{
	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 128), CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
}
