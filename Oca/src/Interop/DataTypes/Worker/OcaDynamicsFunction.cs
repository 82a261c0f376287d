/*
 * Byte codes for dynamics functions; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaDynamicsFunction : byte
    {
        None = 0,
        Compress = 1,
        Limit = 2,
        Expand = 3,
        Gate = 4,
        AGC = 5
    }
}
