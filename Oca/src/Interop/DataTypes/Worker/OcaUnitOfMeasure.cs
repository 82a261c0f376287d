/*
 * Byte codes for units of measure; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaUnitOfMeasure : byte
    {
        None = 0,
        Hertz = 1,
        DegreeCelsius = 2,
        Volt = 3,
        Ampere = 4,
        Ohm = 5
    }
}
