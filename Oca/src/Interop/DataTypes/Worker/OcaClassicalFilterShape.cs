/*
 * Byte codes for classical filter shapes; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaClassicalFilterShape : byte
    {
        None = 0,
        Butterworth = 1,
        Bessel = 2,
        Chebyshev = 3,
        LinkwitzRiley = 4
    }
}
