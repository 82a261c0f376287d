using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Occ.DataTypes.Network.Interfaces;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Platform;

/// <summary>
/// Outer type only scopes the nested handler; it declares no size.
/// </summary>
[NativeCppClass]
internal struct OmneoMediaTransportNetworkSt2110Proxy
{
	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 128), CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
