using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Public opaque 48-byte statistics block; its fields are not readable from managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass, CLSCompliant(false)]
public struct OmneoNeighborDiscoveryProtocolMemoryStatistics
{
	// Fields
	private long data;
}
