using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
/// Opaque 48-byte sequential layout for native library-volume change data, with no managed members.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
[CLSCompliant(false)]
public struct OcaLibVolChangedEventData
{
}
}
