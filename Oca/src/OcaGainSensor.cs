using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
/// Opaque 208-byte sequential layout for a native gain sensor, with no managed members.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 208)]
[NativeCppClass]
[UnsafeValueType]
public struct OcaGainSensor
{
}
}
