/*
 * Declares a field-less native C++ type whose nested event handler reserves 128 opaque bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass]
public struct OcaWorkerProxy
{
	// Nested Types
	[StructLayout(LayoutKind.Sequential, Size=128), NativeCppClass, CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
}
