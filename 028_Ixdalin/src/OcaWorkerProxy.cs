using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Ocp1;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Outer type exists only to scope the nested handler and carries no data itself.
/// </summary>
[NativeCppClass]
internal struct OcaWorkerProxy
{
	// Nested Types
	[StructLayout(LayoutKind.Sequential, Size=128), NativeCppClass, CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
