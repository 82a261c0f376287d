/*
 * Declares a field-less native C++ type that only scopes three nested opaque types, each 8 bytes
 * and exactly filled by its one private long field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

[NativeCppClass]
public struct St2110NodeHelper
{
	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct EventHandlerDelegate
	{
		// Fields
		private long data;
	}
	
	/// <summary>
	/// This nested type and the clock one below are marked non-CLS-compliant, while the delegate
	/// type above is not.
	/// </summary>
	[CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
	public struct ISt2110AudioRoutingChangedEventHandler
	{
		// Fields
		private long data;
	}
	
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8), CLSCompliant(false)]
	public struct ISt2110ClockChangedEventHandler
	{
		// Fields
		private long data;
	}
}
}
