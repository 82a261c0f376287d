/*
 * Byte codes for where a power supply sits; zero means none, one unspecified.
 */
namespace Oca.Occ.DataTypes.Management
{
    public enum OcaPowerSupplyLocation : byte
    {
        None = 0,
        Unspecified = 1,
        Internal = 2,
        External = 3
    }
}
