/*
 * Declares a field-less native C++ type that only scopes a nested event handler reserving 128
 * opaque bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
namespace OcaNative
{

[NativeCppClass]
public struct OcaMediaTransportNetworkProxy
{
	// Nested Types
	[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size=128)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
}
