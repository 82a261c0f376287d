/*
 * Byte codes for sweep types, linear or logarithmic; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaSweepType : byte
    {
        None = 0,
        Linear = 1,
        Logarithmic = 2
    }
}
