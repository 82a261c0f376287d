/*
 * Byte codes for presentation units; dBu is zero and so the default value.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaPresentationUnit : byte
    {
        dBu = 0,
        dBV = 1,
        V = 2
    }
}
