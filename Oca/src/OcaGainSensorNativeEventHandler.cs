using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
/// Opaque 168-byte sequential native layout for gain-sensor events, with no managed members.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 168)]
[UnsafeValueType]
[NativeCppClass]
public struct OcaGainSensorNativeEventHandler
{
}
}
