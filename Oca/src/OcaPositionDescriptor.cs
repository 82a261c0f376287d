using System;
using System.Runtime.InteropServices;
namespace OcaNative
{

/// <summary>
///  The OcaPositionDescriptor datatype is used to describe a 2-D or 3-D position in a well-defined coordinate system. 
///  Multiple timestamped instances of this data type can be provided by an OcaPhysicalPosition object. 
///  Each instance can be used to describe the object's absolute or relative position, depending on when it was obtained.
///  <para>OCP.1, Clause 3.2.22, Table 29</para>
/// </summary>
[global::System.CLSCompliant(false)]
[global::System.Runtime.CompilerServices.NativeCppClass]
[global::System.Runtime.CompilerServices.UnsafeValueType]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
public struct OcaPositionDescriptor
{
}
}
