/*
 * Reserves an opaque 8-byte sequential native layout with no managed members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct IOcaSelectableNetwork
{
}
}
