/*
 * Declares small enumerations for grouper, time, clocking, search-result and string-comparison
 * settings. It also declares an interface by which a managed block object returns a pointer to its
 * native counterpart. Finally, it declares opaque fixed-size structs that reserve memory for
 * native types without exposing their fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace ControlClasses
{
namespace Workers
{
namespace BlockMatrix
{
public interface IOcaBlockObject
{
	[SpecialName]
	unsafe global::OcaNative.IOcaBlockObject* op_Implicit();
}
}
}
}
}
namespace Oca.Occ
{
namespace DataTypes
{
namespace Agent
{
public enum OcaGrouperMode : byte
{
	None = 0,
	MasterSlave = 1,
	PeerToPeer = 2
}
public enum OcaTimeMode : byte
{
	None = 0,
	Absolute = 1,
	Relative = 2
}
}
}
}
namespace Oca.Occ
{
namespace DataTypes
{
namespace BlockMatrix
{
/// <summary>
/// Each member is a distinct bit, so values combine bitwise; All = 31 is 1|2|4|8|16, every field
/// selected.
/// </summary>
[Flags]
public enum OcaObjectSearchResultFlags : ushort
{
	None = 0,
	ONo = 1,
	ClassIdentification = 2,
	ContainerPath = 4,
	Role = 8,
	Label = 16,
	All = 31
}
}
}
}
namespace Oca.Occ
{
namespace DataTypes
{
namespace Clocking
{
public enum OcaMediaClockAvailability : byte
{
	Unavailable = 0,
	Available = 1
}
public enum OcaTimeProtocol : byte
{
	/// <summary>
	/// Undefined is 0, so a default-initialised value reads as Undefined rather than None.
	/// </summary>
	Undefined = 0,
	None = 1,
	Private = 2,
	Ntp = 3,
	Sntp = 4,
	Ieee1588_2002 = 5,
	Ieee1588_2008 = 6,
	IeeeAvb = 7,
	Aes11 = 8,
	Genlock = 9
}
public enum OcaTimeReferenceType : byte
{
	Undefined = 0,
	Internal = 1,
	Private = 2,
	Gps = 3,
	Galileo = 4,
	Glonass = 5
}
public enum OcaTimeSourceAvailability : byte
{
	Unavailable = 0,
	Available = 1
}
public enum OcaTimeSourceSyncStatus : byte
{
	Undefined = 0,
	Unsynchronized = 1,
	Synchronizing = 2,
	Synchronized = 3
}
public enum OcaTimeUnits : byte
{
	None = 0,
	Seconds = 1,
	Samples = 2
}
}
}
}
namespace Oca.Occ
{
namespace DataTypes
{
namespace Framework
{
public enum OcaStringComparisonType : byte
{
	Exact = 0,
	Substring = 1,
	Contains = 2
}
}
}
}
namespace OcaNative
{
/// <summary>
/// Size fixes the struct at 200 bytes though only one 8-byte field is declared, so a value occupies
/// the native object's full space.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 200)]
[NativeCppClass]
[UnsafeValueType]
internal struct OcaLibraryBase
{
	private long cpgt;
}
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
[CLSCompliant(false)]
[UnsafeValueType]
public struct OcaLibraryIdentifier
{
	private long crha;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[CLSCompliant(false)]
public struct OcaLibraryManagerProxyLibraryList
{
	private long crgt;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[CLSCompliant(false)]
public struct OcaLibVolData_Program
{
	private long cpgw;
}
}
