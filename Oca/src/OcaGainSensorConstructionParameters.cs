using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
/// Opaque 104-byte sequential layout; the managed construction-parameters wrapper holds a pointer
/// of this type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 104)]
[CLSCompliant(false)]
[NativeCppClass]
[UnsafeValueType]
public struct OcaGainSensorConstructionParameters
{
}
}
