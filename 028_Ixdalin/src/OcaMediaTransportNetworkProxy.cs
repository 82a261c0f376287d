using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Outer type only scopes the nested handler, so it declares no size of its own and holds no data.
/// </summary>
[NativeCppClass]
internal struct OcaMediaTransportNetworkProxy
{
	// Nested Types
	[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size=128)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
