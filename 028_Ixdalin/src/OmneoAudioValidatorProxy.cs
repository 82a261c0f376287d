using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Oca.Occ.DataTypes.Network.MediaStream;
using Oca.Platform;

/// <summary>
/// Outer type is only a scope for the nested 128-byte handler.
/// </summary>
[NativeCppClass]
internal struct OmneoAudioValidatorProxy
{
	// Nested Types
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 128), CLSCompliant(false)]
	public struct EventHandler
	{
		// Fields
		private long data;
	}
}
