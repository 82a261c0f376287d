/*
 * Byte codes for the basic data types; zero means none, and one through fifteen name the boolean,
 * integer, float, string, bit string and blob kinds.
 */
using System;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// Basic data types
    /// </summary>
    public enum OcaBaseDataType : byte
    {
        None = 0,
        Boolean = 1,
        Int8 = 2,
        Int16 = 3,
        Int32 = 4,
        Int64 = 5,
        Uint8 = 6,
        Uint16 = 7,
        Uint32 = 8,
        Uint64 = 9,
        Float32 = 10,
        Float64 = 11,
        String = 12,
        BitString = 13,
        Blob = 14,
        BlobFixedLen = 15
    }
}
