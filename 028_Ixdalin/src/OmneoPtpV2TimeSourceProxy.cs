using System;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Outer type only scopes the nested handler; it declares no size of its own.
/// </summary>
[NativeCppClass]
internal struct OmneoPtpV2TimeSourceProxy
{
	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=128), CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
