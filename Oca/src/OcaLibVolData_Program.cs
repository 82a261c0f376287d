/*
 * Native-layout structs whose byte size comes from StructLayout, not their single long field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OcaNative
{

[StructLayout(LayoutKind.Sequential, Size = 16), CLSCompliant(false), NativeCppClass]
public struct OcaPTPSeconds
{
    private long storage;
}

/// <summary>
/// 40 must equal the size the TimePTP wrapper passes to New and Delete.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass, CLSCompliant(false)]
public struct OcaTimePTP
{
    private long storage;
}
}
