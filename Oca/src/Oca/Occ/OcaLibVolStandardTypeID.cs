/*
 * Byte-backed enumeration of standard library-volume types, defaulting to None.
 */
using System.Runtime.CompilerServices;
namespace Oca.Occ
{
namespace DataTypes
{
namespace Library
{
public enum OcaLibVolStandardTypeID : byte
{
	None = 0,
	ParamSet = 1,
	Patch = 2,
	Program = 3
}
}
}
}
