/*
 * Byte codes for library volume types, parameter set or patch; zero means none.
 */
namespace Oca.Occ.DataTypes.Library
{
    public enum OcaLibVolType : byte
    {
        None = 0,
        ParamSet = 1,
        Patch = 2
    }
}
