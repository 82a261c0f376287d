using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Public opaque 32-byte native port list; only its size is known here, never its contents.
/// </summary>
[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 32)]
public struct OcaMediaTransportNetworkProxyPortList
{
	// Fields
	private long data;
}
