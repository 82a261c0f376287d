/*
 * Byte codes for how a ramper interpolates; zero means no interpolation law.
 */
namespace Oca.Occ.DataTypes.Agent
{
    public enum OcaRamperInterpolationLaw : byte
    {
        None = 0,
        Linear = 1,
        Exponential = 2
    }
}
