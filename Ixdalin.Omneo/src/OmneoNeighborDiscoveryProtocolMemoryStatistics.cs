using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace OcaNative
{

/// <summary>
/// Public opaque 48-byte statistics block; its fields are not readable from managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass, CLSCompliant(false)]
public partial struct OmneoNeighborDiscoveryProtocolMemoryStatistics
{
	// Fields
	private long data;
}
}
