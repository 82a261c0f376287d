using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
/// Native proxy type with no managed members; the managed event handler holds a pointer to its
/// nested 160-byte EventHandler.
/// </summary>
[NativeCppClass]
public struct OcaGainSensorProxy
{
    [StructLayout(LayoutKind.Sequential, Size = 160)]
    [NativeCppClass]
    [UnsafeValueType]
    [CLSCompliant(false)]
    public struct EventHandler
    {
    }
}
}
