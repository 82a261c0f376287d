using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.ClockRecovery;
using Oca.Occ.DataTypes.Network.Interfaces;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Ocp1;
using Oca.Ocp1.Connection;
using Oca.Ocp1.Pdu;
using Oca.Platform;

/// <summary>
/// Public opaque 32-byte native service identifier; it is not CLS-compliant, so keep it out of
/// CLS-facing signatures.
/// </summary>
[NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 32)]
public struct OmneoMediaTransportNetworkSt2110ServiceID
{
	// Fields
	private long data;
}
